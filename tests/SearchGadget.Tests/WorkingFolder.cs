using System;
using System.IO;

namespace SearchGadget.Tests
{
    /// <summary>
    /// The gadget reads and writes its files in the working folder: each test that does gets a new, empty one.
    /// </summary>
    public sealed class WorkingFolder : IDisposable
    {
        private readonly string _previous = Directory.GetCurrentDirectory();
        private readonly string _path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public WorkingFolder()
        {
            Directory.CreateDirectory(_path);
            Directory.SetCurrentDirectory(_path);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(_previous);
            Directory.Delete(_path, true);
        }
    }
}
