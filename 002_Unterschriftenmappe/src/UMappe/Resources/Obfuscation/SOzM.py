#!/usr/bin/env python3
# Writes SOzM.bin, the string table the obfuscator's lookup n.a(key) reads (UnbelievableString):
# a container as AesEncryptionDecryption.DecomposeCompressedFile reads it (not encrypted, compressed with the
# block format of MemoryByteArrayCompression), holding BinaryWriter strings; key = (position + 30) ^ 19580.
# Run: python3 SOzM.py   (the table below is the readable source)
import os, random, struct

TABLE = {
    # LMSManager: path, product name parts, platform, language, distribution, request and trace texts, trial keys
    82687: "rs/v2016.01/license/check/", 82658: "/",
    82523: "ump", 82519: "ios", 82515: "and", 82511: "phn", 82507: "tab", 82503: "app",
    82495: "Android", 82499: "iOS",
    82487: "de-DE", 82472: "de", 82477: "en",
    82462: "iosNeutral", 82475: "iosBranded", 82436: "andNeutral", 82449: "andBranded",
    82652: "FKP", 82648: "application/json",
    82633: "LMS request: connection failed", 82578: "LMS failed", 82565: "LMS response could not be read.",
    82600: "Message", 82592: "Source", 82591: "StackTrace",
    82789: "bw", 82777: "sh",
    # FKP results: JSON keys
    87523: "Messages", 87508: "Messages", 87501: "payload", 87493: "Messages",
    # EbicsTransactionManager: order parameter node of VEUB / VEU (EBICS 3)
    87810: "xml_order_veub", 88049: "xml_order_veu",
    # BankAccountsPage account cell: grid lengths, bindings, converters, styles, text keys, images, colours
    20686: "Auto", 21104: "*",
    20692: "BankCodes", 20732: "BankAccountsIconSourceAndColorConverter",
    20876: "HeadlineLabelStyle", 20881: "Id", 20919: "GetBankNameFromAccountIDConverter",
    20819: "DetailLabelStyle", 20789: "BankAccountsCustomerID", 20983: "BankAccountsMemberID",
    20953: "AlternateCustomerID", 20933: "Context.PartnerId", 20764: "AlternateMemberID", 21100: "Context.UserId",
    20750: "IsNullToBooleanConverter", 20956: "True",
    22100: "BankKeysConfirmedByUser", 20500: "BooleanInverseConverter",
    20667: "check.png", 20683: "ic_check.png", 20655: "IconColor",
    22076: "warning.png", 22064: "ic_warning.png", 21091: "SeparatorColor",
    # OrderDetailsPage transaction cell
    29504: "ListItemBackgroundColor", 3395: "Auto", 3655: "1", 3649: "*", 3651: "30",
    3365: "RecipientAccountHolder", 3340: "LabelLarge",
    3532: "Amount", 3568: "PaymentConverter", 3531: "LabelMedium", 3625: "Currency",
    3740: "IsVisible", 3826: "BooleanInverseConverter",
    3781: "OrdersPagePurposeOfPayment", 3752: "Description",
    3646: "Iban", 3643: "RecipientIban",
    3501: "Bankcode", 3494: "RecipientBankcode",
    3472: "OrdersPageExecutionDate", 3689: "ExecutionDate",
    3704: "OrdersPageClient", 3679: "OriginatorAccountHolder",
    3734: "PayerIban", 3715: "OriginatorIban", 3802: "OriginatorBankcode",
    3586: "ic_chevron.png", 3618: "chevron.png", 3606: "GreyIcon", 3384: "SeparatorColor",
}

def binstr(text):
    data = text.encode("utf-8")
    n, prefix = len(data), bytearray()
    while True:
        prefix.append((n & 0x7F) | (0x80 if n > 0x7F else 0))
        n >>= 7
        if not n:
            return bytes(prefix) + data

def filler(size):
    # unused strings that fill the gap between two used ones
    out = b""
    while size:
        length = min(size, 16384) - (1 if size <= 128 else 2)
        if size == 129:
            length = 0
        out += binstr("-" * length)
        size -= len(binstr("-" * length))
    return out

def table():
    body = b""
    for key, text in sorted(TABLE.items(), key=lambda item: item[0] ^ 19580):
        position = (key ^ 19580) - 30
        assert position >= len(body), (key, text)
        body += filler(position - len(body)) + binstr(text)
    return body

class Bits:
    def __init__(self):
        self.out, self.acc, self.count = bytearray(), 0, 0
    def put(self, value, count):  # first bit = lowest bit
        self.acc |= value << self.count
        self.count += count
        while self.count >= 8:
            self.out.append(self.acc & 0xFF)
            self.acc >>= 8
            self.count -= 8
    def code(self, code, length):  # Huffman codes start with their highest bit
        self.put(int(format(code, "0%db" % length)[::-1], 2), length)
    def bytes(self):
        return bytes(self.out) + (bytes([self.acc]) if self.count else b"")

LENGTH_BASE = [3, 4, 5, 6, 7, 8, 9, 10, 11, 13, 15, 17, 19, 23, 27, 31, 35, 43, 51, 59, 67, 83, 99, 115, 131, 163, 195, 227, 258]
LENGTH_EXTRA = [0] * 8 + [i // 4 for i in range(4, 24)] + [0]
DIST_BASE = [1, 2, 3, 4, 5, 7, 9, 13, 17, 25, 33, 49, 65, 97, 129, 193, 257, 385, 513, 769,
             1025, 1537, 2049, 3073, 4097, 6145, 8193, 12289, 16385, 24577]
DIST_EXTRA = [0, 0] + [i // 2 for i in range(0, 26)] + [13, 13]

def literal(bits, symbol):  # fixed codes
    if symbol < 144: bits.code(0x30 + symbol, 8)
    elif symbol < 256: bits.code(0x190 + symbol - 144, 9)
    elif symbol < 280: bits.code(symbol - 256, 7)
    else: bits.code(0xC0 + symbol - 280, 8)

def compress(data):
    # one final block with fixed codes (block type 7 of the format), greedy matches within 32 KB
    bits, heads, i = Bits(), {}, 0
    bits.put(1, 1)
    bits.put(7, 4)
    while i < len(data):
        best, dist = 0, 0
        for j in reversed(heads.get(data[i:i + 3], [])[-64:]):
            if i - j > 32768: break
            k = 0
            while k < 258 and i + k < len(data) and data[j + k] == data[i + k]: k += 1
            if k > best: best, dist = k, i - j
        if best >= 3:
            s = max(x for x in range(29) if LENGTH_BASE[x] <= best)
            literal(bits, 257 + s); bits.put(best - LENGTH_BASE[s], LENGTH_EXTRA[s])
            d = max(x for x in range(30) if DIST_BASE[x] <= dist)
            bits.code(d, 5); bits.put(dist - DIST_BASE[d], DIST_EXTRA[d])
        else:
            best = 1
            literal(bits, data[i])
        for p in range(i, i + best):
            heads.setdefault(data[p:p + 3], []).append(p)
        i += best
    literal(bits, 256)
    return bits.bytes()

def container(body):
    rnd = random.Random(0x534F7A4D)  # same bytes on every run
    meta = binstr("SOzM") + b"\x00" + bytes([16]) + rnd.randbytes(16) + bytes([32]) + rnd.randbytes(32)
    salt = rnd.randbytes(4)
    meta = bytes(b ^ salt[i % 4] for i, b in enumerate(meta))
    # flags: encrypted = false, compressed = true
    return b"\x00\x01" + struct.pack("<H", len(meta)) + meta + salt + compress(body)

if __name__ == "__main__":
    with open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "SOzM.bin"), "wb") as f:
        f.write(container(table()))
