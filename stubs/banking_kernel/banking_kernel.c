/* Stand-in for the native library banking_kernel (libbanking_kernel.so, the EBICS kernel behind mivoria.CFConnectorNative in
 * 001_bankingkernel/src/CFConnector.Hbci/ConnectorNative.cs, and sfbk_init called by 003's MainActivity).
 *
 * It plays the bank as seen through the kernel. On sfbk_runAllTasks every added task is answered synchronously through the
 * callbacks, with the task's taskId and a StatusDto (statusCode 6 = success, 5 = error):
 *   TaskEbicsDownload  -> "EbicsTaskResult", resultDtos [EbicsDto] whose orderData.dataBase64 is the base64 of the file
 *                         $BANKING_KERNEL_BANK_DIR/<orderType>.xml
 *   TaskEbicsUpload    -> "DataBaseTaskResult"; the decoded order data is written to $BANKING_KERNEL_BANK_DIR/<orderType>_<taskId>.dat;
 *                         a signature (HVE) or cancellation (HVS) takes the order with that DataDigest off HVZ.xml
 *   TaskEbicsSignOrder -> "OrderSignatureTaskResult", resultDtos [EbicsOrderSignatureDto]. The stand-in holds no user keys: the
 *                         "signature" is the base64 of SHA-256 over the given order data, not an RSA signature.
 * A task it cannot serve gets HandleErrors (CFConnectorErrors, errorFreeText "[EBICS_...] ...") and a result with statusCode 5.
 * No callback dialog is ever opened, so sfbk_impl_apple_getCallbackUserResponse is never expected.
 * Build: bash stubs/banking_kernel/build.sh
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef int (*CallbackDialog)(void *kernel, const char *json, void *context);
typedef void (*CallbackText)(void *kernel, const char *json, void *context);

typedef struct
{
    CallbackDialog showCallbackDialog;
    CallbackText storeTaskResult, handleErrors, addTransmissionProtocolEntry, addProtocolEntry, setStatusText;
    void *context;
    char **tasks;
    int taskCount, taskCapacity;
} Connector;

/* ---- growing string ---- */
typedef struct { char *s; size_t n, cap; } Buf;

static void put(Buf *b, const char *s, size_t n)
{
    if (b->n + n + 1 > b->cap)
    {
        b->cap = (b->n + n + 1) * 2;
        b->s = realloc(b->s, b->cap);
    }
    memcpy(b->s + b->n, s, n);
    b->n += n;
    b->s[b->n] = 0;
}

static void puts_(Buf *b, const char *s) { put(b, s, strlen(s)); }

/* a JSON string literal */
static void put_json_string(Buf *b, const char *s)
{
    char esc[8];
    puts_(b, "\"");
    for (; s && *s; s++)
    {
        unsigned char c = (unsigned char)*s;
        if (c == '"' || c == '\\') { esc[0] = '\\'; esc[1] = c; put(b, esc, 2); }
        else if (c < 0x20) { snprintf(esc, sizeof esc, "\\u%04x", c); puts_(b, esc); }
        else put(b, (const char *)&c, 1);
    }
    puts_(b, "\"");
}

/* ---- small JSON reading: find members of an object, read strings ---- */
static const char *ws(const char *p)
{
    while (*p == ' ' || *p == '\t' || *p == '\r' || *p == '\n') p++;
    return p;
}

static const char *skip_string(const char *p)
{
    for (p++; *p && *p != '"'; p++)
        if (*p == '\\' && p[1]) p++;
    return *p ? p + 1 : p;
}

static const char *skip_value(const char *p)
{
    p = ws(p);
    if (*p == '"') return skip_string(p);
    if (*p == '{' || *p == '[')
    {
        int depth = 0;
        for (; *p; p++)
        {
            if (*p == '"') { p = skip_string(p) - 1; continue; }
            if (*p == '{' || *p == '[') depth++;
            else if ((*p == '}' || *p == ']') && --depth == 0) return p + 1;
        }
        return p;
    }
    while (*p && *p != ',' && *p != '}' && *p != ']') p++;
    return p;
}

/* value of member `key` of the object at `obj` (its own members only), or NULL */
static const char *member(const char *obj, const char *key)
{
    size_t len = strlen(key);
    if (!obj || *(obj = ws(obj)) != '{') return NULL;
    const char *p = ws(obj + 1);
    while (*p == '"')
    {
        const char *name = p + 1, *end = skip_string(p);
        p = ws(end);
        if (*p != ':') return NULL;
        p = ws(p + 1);
        if ((size_t)(end - 1 - name) == len && strncmp(name, key, len) == 0) return p;
        p = ws(skip_value(p));
        if (*p != ',') return NULL;
        p = ws(p + 1);
    }
    return NULL;
}

/* the string at `p` unescaped (malloc), or NULL if `p` is no string */
static char *string_value(const char *p)
{
    Buf b = { 0 };
    if (!p || *p != '"') return NULL;
    puts_(&b, "");
    for (p++; *p && *p != '"'; p++)
    {
        char c = *p;
        if (c == '\\' && p[1])
        {
            c = *++p;
            if (c == 'n') c = '\n';
            else if (c == 't') c = '\t';
            else if (c == 'r') c = '\r';
            else if (c == 'b') c = '\b';
            else if (c == 'f') c = '\f';
            else if (c == 'u' && p[1] && p[2] && p[3] && p[4])
            {
                char hex[5] = { p[1], p[2], p[3], p[4], 0 }, u[3];
                unsigned v = (unsigned)strtoul(hex, NULL, 16);
                p += 4;
                if (v < 0x80) { u[0] = (char)v; put(&b, u, 1); }
                else if (v < 0x800) { u[0] = (char)(0xC0 | v >> 6); u[1] = (char)(0x80 | (v & 0x3F)); put(&b, u, 2); }
                else { u[0] = (char)(0xE0 | v >> 12); u[1] = (char)(0x80 | ((v >> 6) & 0x3F)); u[2] = (char)(0x80 | (v & 0x3F)); put(&b, u, 3); }
                continue;
            }
        }
        put(&b, &c, 1);
    }
    return b.s;
}

/* ---- base64 ---- */
static const char B64[] = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";

static void put_base64(Buf *b, const unsigned char *d, size_t n)
{
    for (size_t i = 0; i < n; i += 3)
    {
        uint32_t v = (uint32_t)d[i] << 16 | (i + 1 < n ? (uint32_t)d[i + 1] << 8 : 0) | (i + 2 < n ? d[i + 2] : 0);
        char q[4] = { B64[v >> 18 & 63], B64[v >> 12 & 63], i + 1 < n ? B64[v >> 6 & 63] : '=', i + 2 < n ? B64[v & 63] : '=' };
        put(b, q, 4);
    }
}

/* decodes base64 text (malloc, length in *n); NULL if it is not base64 */
static unsigned char *from_base64(const char *s, size_t *n)
{
    size_t len = strlen(s), bits = 0;
    uint32_t acc = 0;
    unsigned char *out = malloc(len / 4 * 3 + 3);
    *n = 0;
    for (const char *p = s; *p && *p != '='; p++)
    {
        const char *k = strchr(B64, *p);
        if (!k) { free(out); return NULL; }
        acc = acc << 6 | (uint32_t)(k - B64);
        if ((bits += 6) >= 8) { bits -= 8; out[(*n)++] = (unsigned char)(acc >> bits); }
    }
    return out;
}

/* ---- SHA-256 (FIPS 180-4) ---- */
static const uint32_t K[64] = {
    0x428a2f98, 0x71374491, 0xb5c0fbcf, 0xe9b5dba5, 0x3956c25b, 0x59f111f1, 0x923f82a4, 0xab1c5ed5, 0xd807aa98, 0x12835b01,
    0x243185be, 0x550c7dc3, 0x72be5d74, 0x80deb1fe, 0x9bdc06a7, 0xc19bf174, 0xe49b69c1, 0xefbe4786, 0x0fc19dc6, 0x240ca1cc,
    0x2de92c6f, 0x4a7484aa, 0x5cb0a9dc, 0x76f988da, 0x983e5152, 0xa831c66d, 0xb00327c8, 0xbf597fc7, 0xc6e00bf3, 0xd5a79147,
    0x06ca6351, 0x14292967, 0x27b70a85, 0x2e1b2138, 0x4d2c6dfc, 0x53380d13, 0x650a7354, 0x766a0abb, 0x81c2c92e, 0x92722c85,
    0xa2bfe8a1, 0xa81a664b, 0xc24b8b70, 0xc76c51a3, 0xd192e819, 0xd6990624, 0xf40e3585, 0x106aa070, 0x19a4c116, 0x1e376c08,
    0x2748774c, 0x34b0bcb5, 0x391c0cb3, 0x4ed8aa4a, 0x5b9cca4f, 0x682e6ff3, 0x748f82ee, 0x78a5636f, 0x84c87814, 0x8cc70208,
    0x90befffa, 0xa4506ceb, 0xbef9a3f7, 0xc67178f2 };

#define ROR(x, n) ((x) >> (n) | (x) << (32 - (n)))

static void sha256_block(uint32_t h[8], const unsigned char *p)
{
    uint32_t w[64], a, b, c, d, e, f, g, k, t1, t2;
    for (int i = 0; i < 16; i++) w[i] = (uint32_t)p[4 * i] << 24 | (uint32_t)p[4 * i + 1] << 16 | (uint32_t)p[4 * i + 2] << 8 | p[4 * i + 3];
    for (int i = 16; i < 64; i++)
        w[i] = (ROR(w[i - 2], 17) ^ ROR(w[i - 2], 19) ^ w[i - 2] >> 10) + w[i - 7] + (ROR(w[i - 15], 7) ^ ROR(w[i - 15], 18) ^ w[i - 15] >> 3) + w[i - 16];
    a = h[0]; b = h[1]; c = h[2]; d = h[3]; e = h[4]; f = h[5]; g = h[6]; k = h[7];
    for (int i = 0; i < 64; i++)
    {
        t1 = k + (ROR(e, 6) ^ ROR(e, 11) ^ ROR(e, 25)) + ((e & f) ^ (~e & g)) + K[i] + w[i];
        t2 = (ROR(a, 2) ^ ROR(a, 13) ^ ROR(a, 22)) + ((a & b) ^ (a & c) ^ (b & c));
        k = g; g = f; f = e; e = d + t1; d = c; c = b; b = a; a = t1 + t2;
    }
    h[0] += a; h[1] += b; h[2] += c; h[3] += d; h[4] += e; h[5] += f; h[6] += g; h[7] += k;
}

static void sha256(const unsigned char *d, size_t n, unsigned char out[32])
{
    uint32_t h[8] = { 0x6a09e667, 0xbb67ae85, 0x3c6ef372, 0xa54ff53a, 0x510e527f, 0x9b05688c, 0x1f83d9ab, 0x5be0cd19 };
    unsigned char last[128] = { 0 };
    size_t full = n / 64 * 64, rest = n - full, tail = rest < 56 ? 64 : 128;
    uint64_t bits = (uint64_t)n * 8;
    for (size_t i = 0; i < full; i += 64) sha256_block(h, d + i);
    memcpy(last, d + full, rest);
    last[rest] = 0x80;
    for (int i = 0; i < 8; i++) last[tail - 1 - i] = (unsigned char)(bits >> (8 * i));
    for (size_t i = 0; i < tail; i += 64) sha256_block(h, last + i);
    for (int i = 0; i < 32; i++) out[i] = (unsigned char)(h[i / 4] >> (24 - 8 * (i % 4)));
}

/* ---- the bank folder ---- */

/* order types and task ids become file names: letters, digits, '_' and '-' only */
static int file_name_part(const char *s)
{
    if (!s || !*s) return 0;
    for (; *s; s++)
        if (!(*s == '_' || *s == '-' || (*s >= '0' && *s <= '9') || (*s >= 'A' && *s <= 'Z') || (*s >= 'a' && *s <= 'z'))) return 0;
    return 1;
}

static unsigned char *read_file(const char *path, size_t *n)
{
    FILE *f = fopen(path, "rb");
    unsigned char *d = NULL;
    if (!f) return NULL;
    if (fseek(f, 0, SEEK_END) == 0)
    {
        long size = ftell(f);
        d = malloc(size > 0 ? (size_t)size : 1);
        rewind(f);
        *n = size > 0 ? fread(d, 1, (size_t)size, f) : 0;
    }
    fclose(f);
    return d;
}

/* A signature (HVE) or cancellation (HVS) of an order waiting for signatures ends it at this bank: the order whose DataDigest
 * is the uploaded digest leaves $BANKING_KERNEL_BANK_DIR/HVZ.xml. */
static void drop_order(const char *bank, const char *digest)
{
    char path[4096], needle[1024];
    size_t n = 0;
    snprintf(path, sizeof path, "%s/HVZ.xml", bank);
    snprintf(needle, sizeof needle, ">%s</DataDigest>", digest);
    char *xml = (char *)read_file(path, &n), *hit, *start = NULL, *end, *p;
    if (!xml || !(xml = realloc(xml, n + 1))) { free(xml); return; }
    xml[n] = 0;
    if ((hit = strstr(xml, needle)) && (end = strstr(hit, "</OrderDetails>")))
    {
        for (p = xml; (p = strstr(p, "<OrderDetails>")) && p < hit; p++) start = p;
        if (start)
        {
            end += strlen("</OrderDetails>");
            while (start > xml && (start[-1] == ' ' || start[-1] == '\t')) start--;
            if (*end == '\n') end++;
            memmove(start, end, strlen(end) + 1);
            FILE *f = fopen(path, "wb");
            if (f) { fputs(xml, f); fclose(f); }
        }
    }
    free(xml);
}

/* ---- answering a task ---- */

static void answer(Connector *c, const char *resultClass, const char *taskId, int ok, const char *error, const char *resultDtos)
{
    Buf b = { 0 };
    if (!ok)
    {
        puts_(&b, "{\"className\":\"CFConnectorErrors\",\"errorDtos\":[{\"className\":\"ErrorDto\",\"errorCode\":106,"
                  "\"errorText\":\"MIVORIA_ERROR_TASK_FAILED\",\"errorFreeText\":");
        put_json_string(&b, error);
        puts_(&b, ",\"taskId\":");
        put_json_string(&b, taskId);
        puts_(&b, "}]}");
        if (c->handleErrors) c->handleErrors(c, b.s, c->context);
        b.n = 0;
    }
    puts_(&b, "{\"className\":");
    put_json_string(&b, resultClass);
    puts_(&b, ",\"taskId\":");
    put_json_string(&b, taskId);
    puts_(&b, ok ? ",\"status\":{\"className\":\"StatusDto\",\"statusCode\":6,\"statusText\":\"MIVORIA_STATUS_SUCCESS\"}"
                 : ",\"status\":{\"className\":\"StatusDto\",\"statusCode\":5,\"statusText\":\"MIVORIA_STATUS_ERROR\",\"statusFreeText\":");
    if (!ok) { put_json_string(&b, error); puts_(&b, "}"); }
    puts_(&b, ",\"resultDtos\":[");
    puts_(&b, ok && resultDtos ? resultDtos : "");
    puts_(&b, "]}");
    if (c->storeTaskResult) c->storeTaskResult(c, b.s, c->context);
    free(b.s);
}

static void run_task(Connector *c, const char *task)
{
    char *taskClass = string_value(member(task, "className")), *taskId = string_value(member(task, "taskId"));
    const char *ebicsDto = member(task, "ebicsDto");
    char *orderType = string_value(member(member(ebicsDto, "orderDetails"), "orderType"));
    char *data = string_value(member(member(ebicsDto, "orderData"), "dataBase64"));
    const char *bank = getenv("BANKING_KERNEL_BANK_DIR"), *resultClass = "TaskResult";
    char error[512] = "", path[4096];
    unsigned char *bytes = NULL;
    size_t n = 0;
    Buf dtos = { 0 };
    puts_(&dtos, "");
    int download = taskClass && strcmp(taskClass, "TaskEbicsDownload") == 0;
    int upload = taskClass && strcmp(taskClass, "TaskEbicsUpload") == 0;
    int sign = taskClass && strcmp(taskClass, "TaskEbicsSignOrder") == 0;

    if (download) resultClass = "EbicsTaskResult";
    else if (upload) resultClass = "DataBaseTaskResult";
    else if (sign) resultClass = "OrderSignatureTaskResult";

    if (!download && !upload && !sign)
        snprintf(error, sizeof error, "[EBICS_UNSUPPORTED_ORDER_TYPE] task %s is not served by this bank", taskClass ? taskClass : "(none)");
    else if (sign)
    {
        unsigned char hash[32];
        if (!(bytes = from_base64(data ? data : "", &n)))
            snprintf(error, sizeof error, "[EBICS_INVALID_REQUEST_CONTENT] order data to sign is not base64");
        else
        {
            sha256(bytes, n, hash);
            puts_(&dtos, "{\"className\":\"EbicsOrderSignatureDto\",\"orderSignatureBase64\":\"");
            put_base64(&dtos, hash, 32);
            puts_(&dtos, "\"}");
        }
    }
    else if (!bank || !*bank)
        snprintf(error, sizeof error, "[EBICS_INTERNAL_ERROR] no bank folder (BANKING_KERNEL_BANK_DIR is not set)");
    else if (!file_name_part(orderType))
        snprintf(error, sizeof error, "[EBICS_INVALID_ORDER_TYPE] order type '%s'", orderType ? orderType : "");
    else if (download)
    {
        snprintf(path, sizeof path, "%s/%s.xml", bank, orderType);
        if (!(bytes = read_file(path, &n)))
            snprintf(error, sizeof error, "[EBICS_NO_DOWNLOAD_DATA_AVAILABLE] no %s data at the bank", orderType);
        else
        {
            puts_(&dtos, "{\"className\":\"EbicsDto\",\"orderDetails\":{\"className\":\"EbicsOrderDetailsDto\",\"orderType\":");
            put_json_string(&dtos, orderType);
            puts_(&dtos, "},\"orderData\":{\"className\":\"EbicsOrderdataDto\",\"dataBase64\":\"");
            put_base64(&dtos, bytes, n);
            puts_(&dtos, "\"}}");
        }
    }
    else
    {
        FILE *f = NULL;
        snprintf(path, sizeof path, "%s/%s_%s.dat", bank, orderType, file_name_part(taskId) ? taskId : "task");
        if (!(bytes = from_base64(data ? data : "", &n)))
            snprintf(error, sizeof error, "[EBICS_INVALID_REQUEST_CONTENT] %s order data is not base64", orderType);
        else if (!(f = fopen(path, "wb")) || fwrite(bytes, 1, n, f) != n)
            snprintf(error, sizeof error, "[EBICS_PROCESSING_ERROR] %s order data could not be stored at the bank", orderType);
        if (f) fclose(f);
        if (!error[0] && (strcmp(orderType, "HVE") == 0 || strcmp(orderType, "HVS") == 0)) drop_order(bank, data);
    }

    answer(c, resultClass, taskId ? taskId : "", error[0] == 0, error, dtos.s);
    free(dtos.s); free(bytes); free(taskClass); free(taskId); free(orderType); free(data);
}

/* ---- the exported entry points ---- */

void *new_SFBKConnector_1(const char *jsonConfig, CallbackDialog showCallbackDialog, CallbackText storeTaskResult, CallbackText handleErrors,
                          CallbackText addTransmissionProtocolEntry, CallbackText addProtocolEntry, CallbackText setStatusText, void *context)
{
    Connector *c = calloc(1, sizeof(Connector));
    (void)jsonConfig;
    c->showCallbackDialog = showCallbackDialog;
    c->storeTaskResult = storeTaskResult;
    c->handleErrors = handleErrors;
    c->addTransmissionProtocolEntry = addTransmissionProtocolEntry;
    c->addProtocolEntry = addProtocolEntry;
    c->setStatusText = setStatusText;
    c->context = context;
    return c;
}

int delete_SFBKConnector(void *handle)
{
    Connector *c = handle;
    if (!c) return 0;
    for (int i = 0; i < c->taskCount; i++) free(c->tasks[i]);
    free(c->tasks);
    free(c);
    return 1;
}

int sfbk_addTask(void *handle, const char *taskJson)
{
    Connector *c = handle;
    if (!c || !taskJson) return 0;
    if (c->taskCount == c->taskCapacity)
    {
        c->taskCapacity = c->taskCapacity ? c->taskCapacity * 2 : 8;
        c->tasks = realloc(c->tasks, sizeof(char *) * (size_t)c->taskCapacity);
    }
    c->tasks[c->taskCount++] = strdup(taskJson);
    return 1;
}

int sfbk_runAllTasks(void *handle)
{
    Connector *c = handle;
    if (!c) return 0;
    /* the queue is taken over first: a task added from inside a callback waits for the next run */
    char **tasks = c->tasks;
    int count = c->taskCount;
    c->tasks = NULL;
    c->taskCount = c->taskCapacity = 0;
    for (int i = 0; i < count; i++)
    {
        run_task(c, tasks[i]);
        free(tasks[i]);
    }
    free(tasks);
    return 1;
}

void sfbk_impl_apple_getCallbackUserResponse(void *handle, const char *responseJson)
{
    (void)handle;
    (void)responseJson;
}

void sfbk_init(void *jniEnv)
{
    (void)jniEnv;
}
