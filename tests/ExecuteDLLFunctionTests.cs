/*
 * Checks that an ExecuteDLLFunction built on a library path that does not exist still answers each
 * call with a fallback value (NOT_AVAILABLE, false, null or IntPtr.Zero) rather than throwing.
 */
using System;
using FilmPackPlugin;
using PlugInBase;
using Xunit;

namespace Tests
{
    public class ExecuteDLLFunctionTests
    {
        [Fact]
        public unsafe void MissingLibraryGivesTheDocumentedDefaults()
        {
            ExecuteDLLFunction f = new ExecuteDLLFunction("/nonexistent/engine.so");
            Assert.Equal(AuthorizationState.NOT_AVAILABLE, f.GetProtectionStatus());
            Assert.False(f.AcceptImage(null, "/tmp/a.jpg"));
            Assert.True(f.LoadLANDEZAImageRGB(null, "/tmp/a.jpg") == null);
            Assert.True(f.CreateProxySuite(10, 10) == null);
            Assert.Equal(IntPtr.Zero, f.LoadExifFromFile(null, "/tmp/a.jpg"));
        }
    }
}
