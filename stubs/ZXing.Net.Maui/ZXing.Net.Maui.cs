// Stand-in for ZXing.Net.Maui, which no package registry here serves: a camera view that decodes
// the frames handed to it with ZXing.Net and raises BarcodesDetected for what it finds.
using ZXing.Net.Maui;

namespace ZXing.Net.Maui
{
    public class BarcodeResult
    {
        public BarcodeResult(string value)
        {
            Value = value;
        }

        public string Value { get; }
    }

    public class BarcodeDetectionEventArgs : EventArgs
    {
        public BarcodeDetectionEventArgs(BarcodeResult[] results)
        {
            Results = results;
        }

        public BarcodeResult[] Results { get; }
    }
}

namespace ZXing.Net.Maui.Controls
{
    public class CameraBarcodeReaderView : Microsoft.Maui.Controls.View
    {
        private readonly BarcodeReaderGeneric _reader = new();

        public event EventHandler<BarcodeDetectionEventArgs>? BarcodesDetected;

        /// <summary>Takes one camera frame of BGRA32 pixels, as the camera would deliver it.</summary>
        public void OnCameraFrame(byte[] pixels, int width, int height)
        {
            var result = _reader.Decode(new RGBLuminanceSource(pixels, width, height, RGBLuminanceSource.BitmapFormat.BGRA32));
            if (result != null)
            {
                BarcodesDetected?.Invoke(this, new BarcodeDetectionEventArgs(new[] { new BarcodeResult(result.Text) }));
            }
        }
    }
}
