/*
 * Builds a PDF letter that lists an account's bank data and the public parts of its user keys,
 * writes it to the app data directory, then opens it on Android or offers it through the share
 * sheet on other platforms. Both public entry points go through CreateLetter, which lays out text
 * from top to bottom by passing a running y coordinate into the helpers and taking back the next
 * free y. The INI variant prints the signature key on one page. The HIA variant prints the
 * authentication key on the first page and the encryption key on an added second page. Each key
 * block shows exponent, modulus and fingerprint as hex rows, followed by a signature field.
 */
using System;
using System.IO;
using Org.BouncyCastle.Crypto.Parameters;
using Syncfusion.Drawing;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using UMappe.Entities;
using UMappe.Models;
using UMappe.Services.Provider;
using UMappe.Services.Security;
using Xamarin.Essentials;
using Xamarin.Forms;
using PdfBrush = Syncfusion.Pdf.Graphics.PdfBrush;
using PdfBrushes = Syncfusion.Pdf.Graphics.PdfBrushes;
using PdfColor = Syncfusion.Pdf.Graphics.PdfColor;
using PdfFont = Syncfusion.Pdf.Graphics.PdfFont;
using PdfFontFamily = Syncfusion.Pdf.Graphics.PdfFontFamily;
using PdfFontStyle = Syncfusion.Pdf.Graphics.PdfFontStyle;
using PdfPen = Syncfusion.Pdf.Graphics.PdfPen;
using PdfSolidBrush = Syncfusion.Pdf.Graphics.PdfSolidBrush;
using PdfStandardFont = Syncfusion.Pdf.Graphics.PdfStandardFont;

namespace UMappe.Services.AccountCreator.InitializationLetter
{
    public class InitializationLetterCreator : IInitializationLetterCreator
    {
        /// <summary>
        /// Only used to fill the bank row of the letter header.
        /// </summary>
        private readonly IBankNameProvider bankNameProvider;

        public InitializationLetterCreator(IBankNameProvider bankNameProvider)
        {
            this.bankNameProvider = bankNameProvider;
        }

        /// <summary>
        /// Erstellt einen Initialisierungsbrief welcher die finalen Schlüssel enthält zur persönlichen Verifizierung durch die Bank
        /// </summary>
        /// <param name="account"></param>
        public void CreateINILetter(AccountEntity account)
        {
            // Relies on the default isINI = true: the title is "Initialisierungsbrief", only the
            // signature key is printed on a single page, and the file is named INILetter.pdf.
            CreateLetter(account);
        }

        /// <summary>
        /// Erstellt einen HIA Letter, welcher der Bank die Hash der Schlüssel bereitstellt
        /// </summary>
        /// <param name="account"></param>
        public void CreateHIALetter(AccountEntity account)
        {
            // Passing false selects the HIA title, the two-page authentication/encryption layout
            // and the file name HIALetter.pdf.
            CreateLetter(account, false);
        }

        private void CreateLetter(AccountEntity account, bool isINI = true)
        {
            // A null account returns before any PDF, file or UI action is created.
            if (account == null)
                return;
            PdfDocument document = new PdfDocument();
            PdfPage page = document.Pages.Add();
            // This 12 pt Helvetica font and the black brush are shared by every body row; y is
            // measured in points from the top of the page's client area and grows by 20 per row.
            PdfFont font = new PdfStandardFont(PdfFontFamily.Helvetica, 12);
            PdfSolidBrush solidBrush = new PdfSolidBrush(Syncfusion.Drawing.Color.Black);
            float y = 0f;

            #region First half

            // centerWidth is the width of "Angaben zur Bank" plus 20 points and becomes the x of
            // the value column, so values start right of that label; if the label measures 100
            // points, values start at x = 120.
            var centerWidth = MeasureText("Angaben zur Bank", font);
            // The title is drawn at y = 0 in a 20 pt font, so the first body row is pushed 40
            // points down.
            Center(isINI, page, y);
            y += 40;

            #region First half - Dates

            AppendLeft("Erstellung: ", page, y, solidBrush, font);
            var now = DateTime.Now;
            // Produces day.month.year, the literal word "um", then 24-hour time with seconds.
            string letterDateTime = now.ToString("dd.MM.yyyy 'um' HH:mm:ss");
            AppendLeft(letterDateTime, page, y, centerWidth, solidBrush, font);
            y += 20;
            AppendLeft("Änderung: ", page, y, solidBrush, font);
            now = DateTime.Now;
            letterDateTime = now.ToString("dd.MM.yyyy 'um' HH:mm:ss");
            AppendLeft(letterDateTime, page, y, centerWidth, solidBrush, font);

            #endregion
            y += 20;
            AppendLeft("Angaben zur Bank", page, y, solidBrush, font);
            // Label and value share the same y; the label is drawn at x = 0 and the value at
            // centerWidth.
            AppendLeft(bankNameProvider.GetBankNameForAccount(account), page, y, centerWidth, solidBrush, font);
            y += 20;
            AppendLeft("User-ID: ", page, y, solidBrush, font);
            AppendLeft(account.Context.UserId, page, y, centerWidth, solidBrush, font);
            y += 20;
            AppendLeft("Partner-ID: ", page, y, solidBrush, font);
            AppendLeft(account.Context.PartnerId, page, y, centerWidth, solidBrush, font);
            y += 20;

            #endregion

            // Overload resolution picks the variant: the INI path only needs the page, while the
            // HIA path gets the whole document because it adds a second page.
            if (isINI)
                CreateSignatureKey(account, page, y, centerWidth, solidBrush, font);
            else
                CreateSignatureKey(account, document, y, centerWidth, solidBrush, font);

            #region Create and Save PDF

            // The document is saved into memory before Close(true) releases it; the order cannot
            // be swapped.
            MemoryStream memoryStream = new MemoryStream();
            document.Save(memoryStream);
            document.Close(true);
            // FileMode.Create below overwrites any earlier letter of the same kind, since the
            // names are fixed.
            string pdfPath = isINI ? "INILetter.pdf" : "HIALetter.pdf";

            using (var stream = new FileStream(Path.Combine(FileSystem.AppDataDirectory, pdfPath), FileMode.Create,
                FileAccess.Write))
            {
                // Save leaves the stream position at its end; without rewinding, CopyTo would
                // write an empty file.
                memoryStream.Position = 0;
                memoryStream.CopyTo(stream);
            }
            bool isAndroid = Device.RuntimePlatform == Device.Android;
            if (isAndroid)
            {
                // Android Immer öffnen
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // Runs on the main thread and hands the file to an external viewer;
                    // CreateLetter has already returned by then, so failures here never reach its
                    // caller.
                    await Launcher.OpenAsync(
                        new OpenFileRequest
                        {
                            File = new ReadOnlyFile(System.IO.Path.Combine(FileSystem.AppDataDirectory,
                                pdfPath))
                        });
                });
                // Returning here keeps Android from also showing the share sheet.
                return;
            }

            // Bei dem iOS und Co direkt teilen
            Device.BeginInvokeOnMainThread(async () =>
            {
                // On tablets the share popover is anchored to a zero-size rectangle at (0, 20); on
                // other idioms the bounds are empty.
                var request = new ShareFileRequest
                {
                    Title = isINI
                        ? "Speichern Sie Ihren Initialisierungsbrief ab"
                        : "Speichern Sie Ihren Hash Letter ab",
                    File = new ShareFile(Path.Combine(FileSystem.AppDataDirectory, pdfPath), "application/pdf"),
                    PresentationSourceBounds = DeviceInfo.Idiom == DeviceIdiom.Tablet
                        ? new System.Drawing.Rectangle(0, 20, 0, 0)
                        : System.Drawing.Rectangle.Empty,
                };
                // Awaited only inside the lambda; CreateLetter does not wait for the user to
                // finish sharing.
                await Share.RequestAsync(request);
            });
            #endregion
        }

        /// <summary>
        /// Messen eine Zeichenkette
        /// </summary>
        /// <param name="text"></param>
        /// <param name="font">Schriftart</param>
        /// <returns></returns>
        private static float MeasureText(string text, PdfFont font)
        {
            //Messung der Zeichenketten und aufaddieren
            SizeF size = font.MeasureString(text);
            // The extra 20 points act as the gap between a label and the column that follows it.
            return size.Width + 20f;
        }

        private static void AppendLeft(string text, PdfPage page, float y, PdfBrush textBrush, PdfFont font)
        {
            // x = 0 is the label column.
            Append(text, page, 0, y, textBrush, font);
        }

        private static void AppendLeft(string text, PdfPage page, float y, float distanceX, PdfBrush textBrush, PdfFont font)
        {
            Append(text, page, distanceX, y, textBrush, font);
        }

        /// <summary>
        /// Fügt einen READ-Only Text in die linke Seite ein.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="page"></param>
        /// <param name="distanceX">Abstand</param>
        /// <param name="y"></param>
        /// <param name="textBrush"></param>
        /// <param name="font"></param>
        private static void Append(string text, PdfPage page, float distanceX, float y, PdfBrush textBrush, PdfFont font)
        {
            //Start point of drawing in the placedElement
            PointF position = new PointF(distanceX, y);
            //Initialize rectangle coordinates
            SizeF pageSize = page.Graphics.ClientSize;
            // The bounds start at the position but keep the full client size, so their width does
            // not shrink as distanceX grows.
            RectangleF bounds = new RectangleF(position, pageSize);

            //Initialize PDF text element
            PdfTextElement textElement = new PdfTextElement(text);
            textElement.Brush = textBrush;
            textElement.Font = font;

            PdfLayoutFormat format = new PdfLayoutFormat();
            // FitPage keeps the layout on the given page instead of continuing it on new pages.
            format.Break = PdfLayoutBreakType.FitPage;

            //Draws the PDFTextElement into the blank page at the specified point
            textElement.Draw(page, bounds, format);
        }

        /// <summary>
        /// Centers the title horizontally as half the client width minus half the text width; with
        /// a 515-point client width and a 200-point title, x = 157.5.
        /// </summary>
        private static void Center(bool isINI, PdfPageBase page, float y)
        {
            string text = isINI ? "Initialisierungsbrief" : "H-A-I Brief";
            //Create PdfStandardFont
            PdfStandardFont font =
                new PdfStandardFont(PdfFontFamily.Helvetica, 20, PdfFontStyle.Bold);

            //Defines the cooridnate of text based on position y
            SizeF size = page.Graphics.ClientSize;
            float distanceX = size.Width / 2f;
            size = font.MeasureString(text);
            float x = distanceX - size.Width / 2f;

            page.Graphics.DrawString(text, font, PdfBrushes.Black, new PointF(x, y));
        }

        private static void CreateSignatureKey(AccountEntity account, PdfPage page, float y, float distanceX,
            PdfBrush textBrush, PdfFont font)
        {
            // The INI letter shows only the signature key; when it is absent, a placeholder row is
            // printed and y advances just 20 before the signature field.
            var key = account.GetKey(KeyType.PrivateUserSignatureKey);

            if (key != null)
            {
                AppendLeft("Elektronische Unterschrift gemäß", page, y, textBrush, font);
                AppendLeft(key.Version, page, y, distanceX, textBrush, font);
                y += 20;
                AppendLeft("Öffentlicher Schlüssel", page, y, textBrush, font);
                y += 20;
                // The public parameters are derived from the stored private key data, and only the
                // public exponent, modulus and fingerprint are printed.
                var parameters =
                    KeyConverter.GetPublicKeyParametersFromPrivateKey(key.Data);
                byte[] exponent = KeyConverter.GetExponentFromPublicKeyParameters(parameters);
                byte[] modulus = KeyConverter.GetModulusFromPublicKeyParameters(parameters);
                y = AppendPublicKey(exponent, modulus, parameters, page, distanceX, y, textBrush, font);
                // Extra 40 points separate the key block from the signature field.
                y += 40;
            }
            else
            {
                AppendLeft("Kein Signaturschlüssel vorhanden", page, y, textBrush, font);
                y += 20;
            }

            AppendSignatureField("Unterschrift:", page, y, textBrush, font);
        }

        private static void CreateSignatureKey(AccountEntity account, PdfDocument document, float y, float distanceX,
            PdfBrush textBrush, PdfFont font)
        {
            // The authentication key goes on the first page; y is not advanced in either branch
            // afterwards because the encryption block starts fresh on a new page.
            var key = account.GetKey(KeyType.PrivateUserAuthenticationKey);
            PdfPage page = document.Pages[0];

            if (key != null)
            {
                AppendLeft("Authentifikationsschlüssel gemäß", page, y, textBrush, font);
                AppendLeft(key.Version, page, y, distanceX, textBrush, font);
                y += 20;
                AppendLeft("Öffentlicher Authentifikationsschlüssel", page, y, textBrush, font);
                y += 20;
                var parameters =
                    KeyConverter.GetPublicKeyParametersFromPrivateKey(key.Data);
                byte[] exponent = KeyConverter.GetExponentFromPublicKeyParameters(parameters);
                byte[] modulus = KeyConverter.GetModulusFromPublicKeyParameters(parameters);
                y = AppendPublicKey(exponent, modulus, parameters, page, distanceX, y, textBrush, font);
            }
            else
            {
                AppendLeft("Kein Authentifikationsschlüssel vorhanden", page, y, textBrush, font);
            }

            // The encryption key starts a second page at y = 0, so this page carries the signature
            // field and the first page has none.
            page = document.Pages.Add();
            y = 0f;

            key = account.GetKey(KeyType.PrivateUserEncryptionKey);
            if (key != null)
            {
                AppendLeft("Verschlüsselungsschlüssel gemäß", page, y, textBrush, font);
                AppendLeft(key.Version, page, y, distanceX, textBrush, font);
                y += 20;
                AppendLeft("Öffentlicher Verschlüsselungsschlüssel", page, y, textBrush, font);
                y += 20;
                var parameters =
                    KeyConverter.GetPublicKeyParametersFromPrivateKey(key.Data);
                byte[] exponent = KeyConverter.GetExponentFromPublicKeyParameters(parameters);
                byte[] modulus = KeyConverter.GetModulusFromPublicKeyParameters(parameters);
                y = AppendPublicKey(exponent, modulus, parameters, page, distanceX, y, textBrush, font);
                y += 40;
            }
            else
            {
                AppendLeft("Kein Verschlüsselungsschlüssel vorhanden", page, y, textBrush, font);
                y += 20;
            }

            AppendSignatureField("Unterschrift:", page, y, textBrush, font);
        }

        private static void AppendSignatureField(string text, PdfPage page, float y, PdfBrush textBrush, PdfFont font)
        {
            AppendLeft(text, page, y, textBrush, font);
            y += 80;
            PdfPen pen = new PdfPen(PdfBrushes.Black, 1);
            page.Graphics.DrawLine(pen, new PointF(0, y), new PointF(page.Graphics.ClientSize.Width / 2f, y));
            page.Graphics.DrawLine(pen, new PointF(page.Graphics.ClientSize.Width / 2f + 20, y),
                new PointF(page.Graphics.ClientSize.Width - 40, y));
            AppendLeft("Ort, Datum", page, y, textBrush, font);
            AppendLeft("Unterschrift", page, y, page.Graphics.ClientSize.Width / 2f + 20, textBrush, font);
        }

        /// <summary>
        /// Returns the next free y after the exponent, modulus and fingerprint blocks; each hex row
        /// advances y by 15 and each block ends with another 20.
        /// </summary>
        private static float AppendPublicKey(byte[] exponent, byte[] modulus, RsaKeyParameters parameters, PdfPage page,
            float distanceX, float y, PdfBrush textBrush, PdfFont font)
        {
            AppendLeft("Exponent: ", page, y, textBrush, font);
            AppendLeft(string.Format("Anzahl Bytes: {0}", exponent.Length), page, y, distanceX, textBrush, font);
            y += 20;
            // All three hex blocks use the same indent, the width of "Exponent: " plus 20 points.
            y = AppendHashWithLineBreak(exponent, page, MeasureText("Exponent: ", font), y, textBrush, false);
            y += 20;
            AppendLeft("Modulus: ", page, y, textBrush, font);
            AppendLeft(string.Format("Anzahl Bytes: {0}", modulus.Length), page, y, distanceX, textBrush, font);
            y += 20;
            y = AppendHashWithLineBreak(modulus, page, MeasureText("Exponent: ", font), y, textBrush, false);
            y += 20;
            AppendLeft("Fingerprint: ", page, y, textBrush, font);
            // The fingerprint is printed in bold (asHex = true), while exponent and modulus stay
            // regular.
            var hash = KeyConverter.GenerateSHA256Hash(parameters);
            y = AppendHashWithLineBreak(hash, page, MeasureText("Exponent: ", font), y, textBrush, true);
            y += 20;
            return y;
        }

        /// <summary>
        /// Schreibt die Bytes als Hex-Zeichenkette in Zeilen zu je 48 Zeichen
        /// </summary>
        /// <param name="hash"></param>
        /// <param name="page"></param>
        /// <param name="distanceX"></param>
        /// <param name="y"></param>
        /// <param name="textBrush"></param>
        /// <param name="asHex"></param>
        /// <returns></returns>
        private static float AppendHashWithLineBreak(byte[] hash, PdfPage page, float distanceX,
            float y, PdfBrush textBrush, bool asHex)
        {
            // BitConverter.ToString yields uppercase pairs joined by dashes, so after removing the
            // dashes each byte is two characters; a 256-byte modulus becomes 512 characters,
            // giving 10 rows of 48 plus one of 32, and y grows by 165. An empty array prints
            // nothing and returns y unchanged.
            string asciiHash = BitConverter.ToString(hash).Replace("-", "");
            string str = string.Format("{0}", asciiHash);

            string hashCodeLine = "";
            var hashLength = str.Length;
            for (int i = 0; i < hashLength;)
            {
                // Every row takes 48 characters (24 bytes), except the last, which takes what
                // remains.
                var charCount = i + 48 > hashLength ? hashLength - i : 48;
                hashCodeLine = str.Substring(i, charCount);
                // Courier is monospaced, so hex rows line up; asHex only switches between bold and
                // regular.
                AppendLeft(hashCodeLine, page, y, distanceX, textBrush, new PdfStandardFont(PdfFontFamily.Courier, 12, asHex ? PdfFontStyle.Bold : PdfFontStyle.Regular));
                y += 15;
                i += charCount;
            }

            return y;
        }
    }
}
