// Stand-in for ZXing.Net.Mobile (Forms): the scanner view stands for the phone's camera, the barcode image view encodes
// its value with ZXing.Net (served) into a real bitmap.
using System.Collections.Generic;
using System.IO;
using Xamarin.Forms;
using ZXing.Common;
using ZXing.Mobile;

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
        public List<BarcodeFormat> PossibleFormats { get; set; }

        public int DelayBetweenAnalyzingFrames { get; set; }

        public int DelayBetweenContinuousScans { get; set; }
    }
}

namespace ZXing.Net.Mobile.Forms
{
    /// <summary>
    /// The camera preview. There is no camera: the screen shows it as a scanner asking for the text of the code in front
    /// of the camera (an Entry and a "Scan" button), or a caller hands the text to <see cref="Scan"/>; while the view is
    /// scanning and analyzing this raises <see cref="OnScanResult"/> with a QR code result of that text.
    /// </summary>
    public class ZXingScannerView : ContentView
    {
        public static readonly BindableProperty IsScanningProperty = BindableProperty.Create(nameof(IsScanning), typeof(bool), typeof(ZXingScannerView), false);

        public static readonly BindableProperty IsAnalyzingProperty = BindableProperty.Create(nameof(IsAnalyzing), typeof(bool), typeof(ZXingScannerView), true);

        public delegate void ScanResultDelegate(Result result);

        public ZXingScannerView()
        {
            var entry = new Entry { Placeholder = "Text of the code in front of the camera" };
            var scanButton = new Button { Text = "Scan", Command = new Command(() => Scan(entry.Text)) };
            entry.SetBinding(IsEnabledProperty, new Binding(nameof(IsScanning), source: this));
            scanButton.SetBinding(IsEnabledProperty, new Binding(nameof(IsScanning), source: this));
            Content = new StackLayout
            {
                Children =
                {
                    new Label { Text = "Camera (QR code scanner)" },
                    entry,
                    scanButton
                }
            };
        }

        public event ScanResultDelegate OnScanResult;

        public bool IsScanning
        {
            get => (bool)GetValue(IsScanningProperty);
            set => SetValue(IsScanningProperty, value);
        }

        public bool IsAnalyzing
        {
            get => (bool)GetValue(IsAnalyzingProperty);
            set => SetValue(IsAnalyzingProperty, value);
        }

        public MobileBarcodeScanningOptions Options { get; set; }

        /// <summary>The camera sees a code with this text; returns false when the view is not scanning/analyzing.</summary>
        public bool Scan(string text)
        {
            if (!IsScanning || !IsAnalyzing || string.IsNullOrEmpty(text))
            {
                return false;
            }
            OnScanResult?.Invoke(new Result(text, System.Text.Encoding.UTF8.GetBytes(text), new ResultPoint[0], BarcodeFormat.QR_CODE));
            return true;
        }
    }

    /// <summary>Shows <see cref="BarcodeValue"/> encoded by ZXing.Net as an image (a 32-bit BMP).</summary>
    public class ZXingBarcodeImageView : Image
    {
        public static readonly BindableProperty BarcodeValueProperty = BindableProperty.Create(nameof(BarcodeValue), typeof(string), typeof(ZXingBarcodeImageView), null,
            propertyChanged: (bindable, oldValue, newValue) => ((ZXingBarcodeImageView)bindable).Encode());

        public static readonly BindableProperty BarcodeFormatProperty = BindableProperty.Create(nameof(BarcodeFormat), typeof(BarcodeFormat), typeof(ZXingBarcodeImageView), BarcodeFormat.QR_CODE,
            propertyChanged: (bindable, oldValue, newValue) => ((ZXingBarcodeImageView)bindable).Encode());

        public static readonly BindableProperty BarcodeOptionsProperty = BindableProperty.Create(nameof(BarcodeOptions), typeof(EncodingOptions), typeof(ZXingBarcodeImageView), null,
            propertyChanged: (bindable, oldValue, newValue) => ((ZXingBarcodeImageView)bindable).Encode());

        public string BarcodeValue
        {
            get => (string)GetValue(BarcodeValueProperty);
            set => SetValue(BarcodeValueProperty, value);
        }

        public BarcodeFormat BarcodeFormat
        {
            get => (BarcodeFormat)GetValue(BarcodeFormatProperty);
            set => SetValue(BarcodeFormatProperty, value);
        }

        public EncodingOptions BarcodeOptions
        {
            get => (EncodingOptions)GetValue(BarcodeOptionsProperty);
            set => SetValue(BarcodeOptionsProperty, value);
        }

        private void Encode()
        {
            if (string.IsNullOrEmpty(BarcodeValue))
            {
                Source = null;
                return;
            }
            var writer = new BarcodeWriterPixelData
            {
                Format = BarcodeFormat,
                Options = BarcodeOptions ?? new EncodingOptions { Width = 300, Height = 300 }
            };
            var pixels = writer.Write(BarcodeValue);
            var bitmap = ToBitmap(pixels.Width, pixels.Height, pixels.Pixels);
            Source = ImageSource.FromStream(() => new MemoryStream(bitmap));
        }

        /// <summary>A top-down 32 bpp BMP of BGRA pixels.</summary>
        private static byte[] ToBitmap(int width, int height, byte[] pixels)
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            writer.Write((byte)'B');
            writer.Write((byte)'M');
            writer.Write(54 + pixels.Length);
            writer.Write(0);
            writer.Write(54);
            writer.Write(40);
            writer.Write(width);
            writer.Write(-height);
            writer.Write((short)1);
            writer.Write((short)32);
            writer.Write(0);
            writer.Write(pixels.Length);
            writer.Write(2835);
            writer.Write(2835);
            writer.Write(0);
            writer.Write(0);
            writer.Write(pixels);
            return stream.ToArray();
        }
    }
}

namespace ZXing.Net.Mobile.Forms.Android
{
    public static class Platform
    {
        public static void Init()
        {
        }
    }
}
