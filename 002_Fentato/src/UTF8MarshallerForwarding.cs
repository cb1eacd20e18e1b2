// Most bindings name their string marshaller by name (MarshalType = "CppSharp.Runtime.UTF8Marshaller"),
// and the runtime looks such a name up in this assembly: it is forwarded to the CppSharp runtime.
[assembly: System.Runtime.CompilerServices.TypeForwardedTo(typeof(CppSharp.Runtime.UTF8Marshaller))]
