namespace Fentato.Kit.Tests
{
    using System.Runtime.InteropServices;
    using Xunit;

    public class UTF8MarshallerTests
    {
        // A native copy of the string, marshalled both ways by the bindings' string marshaller.
        [DllImport("libc", EntryPoint = "strdup")]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))]
        private static extern string Duplicate([MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string text);

        [DllImport("libc", EntryPoint = "strlen")]
        private static extern nuint Length([MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string text);

        [Theory]
        [InlineData("", 0)]
        [InlineData("fentato", 7)]
        [InlineData("Grüße, 世界", 15)]
        public void StringsCrossAsNulTerminatedUtf8AndComeBack(string text, int utf8Bytes)
        {
            Assert.Equal((nuint) utf8Bytes, Length(text));
            Assert.Equal(text, Duplicate(text));
        }

        // Most bindings name the marshaller as a string, which the runtime looks up in their own
        // assembly.
        [Fact]
        public void TheBindingsResolveTheMarshallerByName()
        {
            var bindings = typeof(Fentato.App.BApplication).Assembly;
            Assert.Equal(typeof(CppSharp.Runtime.UTF8Marshaller), bindings.GetType("CppSharp.Runtime.UTF8Marshaller", true));
        }
    }
}
