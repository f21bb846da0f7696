using System.IO.Compression;

namespace CYTADOR.EQTR.Mobile.Helpers
{
    public static class StreamExtensions
    {
        /// <summary>
        /// Extracts the zip archive read from the stream into the folder, creating the folder.
        /// </summary>
        public static void ExtractZipFromStream(this Stream stream, string folder, bool overwrite) =>
            ZipFile.ExtractToDirectory(stream, folder, overwrite);
    }
}
