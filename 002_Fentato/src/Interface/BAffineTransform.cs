/*
 * Wraps a native affine-transform object kept in unmanaged memory so managed code can build,
 * combine, query and apply transforms. Each wrapper holds the object's address in __Instance and
 * records it in a native-to-managed map, so that pointers coming back from native calls turn into
 * the same wrapper again. Methods that change the transform in place wrap the pointer the native
 * call returns through that map. The ...Copy methods, the operators and the static factories build
 * a value in a stack temporary, copy it into a new owned block and then run a table entry on the
 * temporary. A nested loader replaces the object's first word with cloned function tables whose
 * slots call static hooks, which route native virtual calls to managed overrides, and Dispose puts
 * the original table back before any native teardown and freeing.
 */
namespace Fentato.Interface
{
    using global::Fentato.Support;
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// Overrides the BFlattenable virtual members IsFixedSize, TypeCode, FlattenedSize, Flatten and
    /// Unflatten with calls through the native table. A subclass can override them again, and
    /// native callers then reach that override through the static hooks in the virtual table
    /// region.
    /// </summary>
    public unsafe class BAffineTransform : BFlattenable
    {
        [StructLayout(LayoutKind.Sequential, Size = 56)]
        public struct __Internal
        {
            /// <summary>
            /// Offset 0 of the object. Every read or write of (instance + 0) in this class targets
            /// this word: the lazy __VTables getter, the table swap in VTableLoader, the restore in
            /// Dispose and the slot lookups on stack temporaries.
            /// </summary>
            internal global::System.IntPtr vptr_BFlattenable;

            /// <summary>
            /// The six doubles are declared in the same order as the parameters of the six-argument
            /// constructor. Managed code in this class never reads them directly; only the native
            /// calls touch them.
            /// </summary>
            internal double sx;

            internal double shy;

            internal double shx;

            internal double sy;

            internal double tx;

            internal double ty;

            /// <summary>
            /// Initialises the memory at __instance in place and does not allocate. The caller must
            /// supply at least sizeof(__Internal) bytes, as the public constructors do with
            /// AllocHGlobal.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BAffineTransformC2Ev")]
            internal static extern void ctor(global::System.IntPtr __instance);

            /// <summary>
            /// Same in-place contract as the default import. The six values are forwarded unchanged
            /// from the public six-argument constructor.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BAffineTransformC2Edddddd")]
            internal static extern void ctor(global::System.IntPtr __instance, double sx, double shy, double shx, double sy, double tx, double ty);

            /// <summary>
            /// Copy-constructs into __instance from the object at copyFrom. The copy constructor
            /// passes another wrapper's __Instance here. __CopyValue passes the address of a
            /// by-value struct parameter, so that source must stay alive only for the duration of
            /// this call.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BAffineTransformC2ERKS_")]
            internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr copyFrom);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BAffineTransform17AffineTranslationEdd")]
            internal static extern void AffineTranslation(global::System.IntPtr @return, double x, double y);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BAffineTransform14AffineRotationEd")]
            internal static extern void AffineRotation(global::System.IntPtr @return, double angle);

            /// <summary>
            /// The two-factor overload. It binds to a different entry point than the one-factor
            /// AffineScaling, and overload resolution picks between them by argument count.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BAffineTransform13AffineScalingEdd")]
            internal static extern void AffineScaling(global::System.IntPtr @return, double x, double y);

            /// <summary>
            /// The one-factor overload. A call with one double binds here, not to the two-double
            /// form.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BAffineTransform13AffineScalingEd")]
            internal static extern void AffineScaling(global::System.IntPtr @return, double scale);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BAffineTransform14AffineShearingEdd")]
            internal static extern void AffineShearing(global::System.IntPtr @return, double x, double y);

            /// <summary>
            /// Some entry points are imported from FentatoGlue rather than be. Every call passes the
            /// instance pointer as its first argument, so the library choice changes nothing for
            /// callers here.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BAffineTransform5ApplyEPdS0_")]
            internal static extern void Apply(global::System.IntPtr __instance, double* x, double* y);

            /// <summary>
            /// x and y are raw pointers that the native side may write through. They must point to
            /// live, fixed doubles for the whole call.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BAffineTransform12ApplyInverseEPdS0_")]
            internal static extern void ApplyInverse(global::System.IntPtr __instance, double* x, double* y);

            /// <summary>
            /// Receives the point by address. The managed Apply passes IntPtr.Zero here when given
            /// a null BPoint instead of throwing.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BAffineTransform5ApplyEP6BPoint")]
            internal static extern void Apply(global::System.IntPtr __instance, global::System.IntPtr point);

            /// <summary>
            /// Inverse counterpart of the single-point Apply. Same address-only argument, and a
            /// null wrapper also arrives here as IntPtr.Zero.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BAffineTransform12ApplyInverseEP6BPoint")]
            internal static extern void ApplyInverse(global::System.IntPtr __instance, global::System.IntPtr point);

            /// <summary>
            /// points is the start address of the run that count describes. The managed side checks
            /// neither the count nor the length of the run.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BAffineTransform5ApplyEP6BPointj")]
            internal static extern void Apply(global::System.IntPtr __instance, global::System.IntPtr points, uint count);

            /// <summary>
            /// Inverse counterpart of the counted Apply, with the same start-address and count
            /// contract.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BAffineTransform12ApplyInverseEP6BPointj")]
            internal static extern void ApplyInverse(global::System.IntPtr __instance, global::System.IntPtr points, uint count);

            /// <summary>
            /// Changes the object at __instance and returns a pointer. The managed wrapper passes
            /// that pointer to __GetOrCreateInstance rather than assuming it equals __instance.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BAffineTransform11TranslateByEdd")]
            internal static extern global::System.IntPtr TranslateBy(global::System.IntPtr __instance, double x, double y);

            /// <summary>
            /// The point overload takes its offset by address. The managed wrapper rejects a null
            /// delta before calling.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BAffineTransform11TranslateByERK6BPoint")]
            internal static extern global::System.IntPtr TranslateBy(global::System.IntPtr __instance, global::System.IntPtr delta);

            /// <summary>
            /// Same return-pointer contract as TranslateBy. Only the entry point differs.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BAffineTransform14PreTranslateByEdd")]
            internal static extern global::System.IntPtr PreTranslateBy(global::System.IntPtr __instance, double x, double y);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BAffineTransform15TranslateByCopyEdd")]
            internal static extern void TranslateByCopy(global::System.IntPtr @return, global::System.IntPtr __instance, double x, double y);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BAffineTransform15TranslateByCopyERK6BPoint")]
            internal static extern void TranslateByCopy(global::System.IntPtr @return, global::System.IntPtr __instance, global::System.IntPtr delta);

            /// <summary>
            /// Returns a pointer after changing the object in place, like the other mutating
            /// imports.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BAffineTransform8RotateByEd")]
            internal static extern global::System.IntPtr RotateBy(global::System.IntPtr __instance, double angle);

            /// <summary>
            /// Takes the center point by address, followed by the angle.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BAffineTransform8RotateByERK6BPointd")]
            internal static extern global::System.IntPtr RotateBy(global::System.IntPtr __instance, global::System.IntPtr center, double angle);

            /// <summary>
            /// The parameter is named angleRadians here, but it is marshalled as the same single
            /// double as RotateBy's angle.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BAffineTransform11PreRotateByEd")]
            internal static extern global::System.IntPtr PreRotateBy(global::System.IntPtr __instance, double angleRadians);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BAffineTransform12RotateByCopyEd")]
            internal static extern void RotateByCopy(global::System.IntPtr @return, global::System.IntPtr __instance, double angle);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BAffineTransform12RotateByCopyERK6BPointd")]
            internal static extern void RotateByCopy(global::System.IntPtr @return, global::System.IntPtr __instance, global::System.IntPtr center, double angle);

            /// <summary>
            /// One-factor in-place scale. The four ScaleBy imports that follow differ only in which
            /// arguments are doubles and which are point addresses.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BAffineTransform7ScaleByEd")]
            internal static extern global::System.IntPtr ScaleBy(global::System.IntPtr __instance, double scale);

            /// <summary>
            /// Center point by address plus one factor.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BAffineTransform7ScaleByERK6BPointd")]
            internal static extern global::System.IntPtr ScaleBy(global::System.IntPtr __instance, global::System.IntPtr center, double scale);

            /// <summary>
            /// Two separate factors as doubles.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BAffineTransform7ScaleByEdd")]
            internal static extern global::System.IntPtr ScaleBy(global::System.IntPtr __instance, double x, double y);

            /// <summary>
            /// Center point by address plus two factors.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BAffineTransform7ScaleByERK6BPointdd")]
            internal static extern global::System.IntPtr ScaleBy(global::System.IntPtr __instance, global::System.IntPtr center, double x, double y);

            /// <summary>
            /// Takes the factors as one native point passed by address.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BAffineTransform7ScaleByERK6BPoint")]
            internal static extern global::System.IntPtr ScaleBy(global::System.IntPtr __instance, global::System.IntPtr scale);

            /// <summary>
            /// Both the center and the factors are point addresses. The managed wrapper checks
            /// center before scale.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BAffineTransform7ScaleByERK6BPointS2_")]
            internal static extern global::System.IntPtr ScaleBy(global::System.IntPtr __instance, global::System.IntPtr center, global::System.IntPtr scale);

            /// <summary>
            /// Two-factor pre-scale. It returns a pointer like the other in-place calls.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BAffineTransform10PreScaleByEdd")]
            internal static extern global::System.IntPtr PreScaleBy(global::System.IntPtr __instance, double x, double y);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BAffineTransform11ScaleByCopyEd")]
            internal static extern void ScaleByCopy(global::System.IntPtr @return, global::System.IntPtr __instance, double scale);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BAffineTransform11ScaleByCopyERK6BPointd")]
            internal static extern void ScaleByCopy(global::System.IntPtr @return, global::System.IntPtr __instance, global::System.IntPtr center, double scale);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BAffineTransform11ScaleByCopyEdd")]
            internal static extern void ScaleByCopy(global::System.IntPtr @return, global::System.IntPtr __instance, double x, double y);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BAffineTransform11ScaleByCopyERK6BPointdd")]
            internal static extern void ScaleByCopy(global::System.IntPtr @return, global::System.IntPtr __instance, global::System.IntPtr center, double x, double y);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BAffineTransform11ScaleByCopyERK6BPoint")]
            internal static extern void ScaleByCopy(global::System.IntPtr @return, global::System.IntPtr __instance, global::System.IntPtr scale);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BAffineTransform11ScaleByCopyERK6BPointS2_")]
            internal static extern void ScaleByCopy(global::System.IntPtr @return, global::System.IntPtr __instance, global::System.IntPtr center, global::System.IntPtr scale);

            /// <summary>
            /// Sets the scale in place from one value and returns a pointer that the wrapper
            /// re-maps.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BAffineTransform8SetScaleEd")]
            internal static extern global::System.IntPtr SetScale(global::System.IntPtr __instance, double scale);

            /// <summary>
            /// Two-value form of SetScale, with the same return contract.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BAffineTransform8SetScaleEdd")]
            internal static extern global::System.IntPtr SetScale(global::System.IntPtr __instance, double x, double y);

            /// <summary>
            /// In-place shear from two doubles.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BAffineTransform7ShearByEdd")]
            internal static extern global::System.IntPtr ShearBy(global::System.IntPtr __instance, double x, double y);

            /// <summary>
            /// Center point by address plus two shear values.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BAffineTransform7ShearByERK6BPointdd")]
            internal static extern global::System.IntPtr ShearBy(global::System.IntPtr __instance, global::System.IntPtr center, double x, double y);

            /// <summary>
            /// Shear values as one point address.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BAffineTransform7ShearByERK6BPoint")]
            internal static extern global::System.IntPtr ShearBy(global::System.IntPtr __instance, global::System.IntPtr shear);

            /// <summary>
            /// Center and shear as two point addresses.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BAffineTransform7ShearByERK6BPointS2_")]
            internal static extern global::System.IntPtr ShearBy(global::System.IntPtr __instance, global::System.IntPtr center, global::System.IntPtr shear);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BAffineTransform11ShearByCopyEdd")]
            internal static extern void ShearByCopy(global::System.IntPtr @return, global::System.IntPtr __instance, double x, double y);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BAffineTransform11ShearByCopyERK6BPointdd")]
            internal static extern void ShearByCopy(global::System.IntPtr @return, global::System.IntPtr __instance, global::System.IntPtr center, double x, double y);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BAffineTransform11ShearByCopyERK6BPoint")]
            internal static extern void ShearByCopy(global::System.IntPtr @return, global::System.IntPtr __instance, global::System.IntPtr shear);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BAffineTransform11ShearByCopyERK6BPointS2_")]
            internal static extern void ShearByCopy(global::System.IntPtr @return, global::System.IntPtr __instance, global::System.IntPtr center, global::System.IntPtr shear);

            /// <summary>
            /// Combines other into the object at __instance and returns a pointer. other is only
            /// read through its address.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BAffineTransform8MultiplyERKS_")]
            internal static extern global::System.IntPtr Multiply(global::System.IntPtr __instance, global::System.IntPtr other);

            /// <summary>
            /// Same contract as Multiply, with a separate entry point.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BAffineTransform11PreMultiplyERKS_")]
            internal static extern global::System.IntPtr PreMultiply(global::System.IntPtr __instance, global::System.IntPtr other);

            /// <summary>
            /// Same in-place, return-pointer contract as Multiply.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BAffineTransform15MultiplyInverseERKS_")]
            internal static extern global::System.IntPtr MultiplyInverse(global::System.IntPtr __instance, global::System.IntPtr other);

            /// <summary>
            /// Same in-place, return-pointer contract as PreMultiply.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BAffineTransform18PreMultiplyInverseERKS_")]
            internal static extern global::System.IntPtr PreMultiplyInverse(global::System.IntPtr __instance, global::System.IntPtr other);

            /// <summary>
            /// The native result is a one-byte bool, so the return is marshalled as I1. The default
            /// four-byte bool marshalling would read three bytes the callee never set.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BAffineTransformeqERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OperatorEqualEqual(global::System.IntPtr __instance, global::System.IntPtr other);

            /// <summary>
            /// A separate native entry point from equality, so the managed != is not defined as the
            /// negation of ==.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BAffineTransformneERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OperatorExclaimEqual(global::System.IntPtr __instance, global::System.IntPtr other);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BAffineTransformmlERKS_")]
            internal static extern void OperatorStar(global::System.IntPtr @return, global::System.IntPtr __instance, global::System.IntPtr other);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BAffineTransformdvERKS_")]
            internal static extern void OperatorSlash(global::System.IntPtr @return, global::System.IntPtr __instance, global::System.IntPtr other);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BAffineTransformcoEv")]
            internal static extern void OperatorTilde(global::System.IntPtr @return, global::System.IntPtr __instance);

            /// <summary>
            /// epsilon is forwarded unchanged. The managed wrapper defaults it to KDefaultEpsilon.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BAffineTransform7IsValidEd")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsValid(global::System.IntPtr __instance, double epsilon);

            /// <summary>
            /// Same epsilon and one-byte bool contract as IsValid.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BAffineTransform10IsIdentityEd")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsIdentity(global::System.IntPtr __instance, double epsilon);

            /// <summary>
            /// Same epsilon and one-byte bool contract as IsValid.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BAffineTransform10IsDilationEd")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsDilation(global::System.IntPtr __instance, double epsilon);

            /// <summary>
            /// Compares against other's object by address, using the given epsilon.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BAffineTransform7IsEqualERKS_d")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsEqual(global::System.IntPtr __instance, global::System.IntPtr other, double epsilon);

            /// <summary>
            /// In-place and returns a pointer like the other mutators. The managed side checks no
            /// determinant before calling.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BAffineTransform6InvertEv")]
            internal static extern global::System.IntPtr Invert(global::System.IntPtr __instance);

            /// <summary>
            /// In-place, with a returned pointer.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BAffineTransform5FlipXEv")]
            internal static extern global::System.IntPtr FlipX(global::System.IntPtr __instance);

            /// <summary>
            /// In-place, with a returned pointer.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BAffineTransform5FlipYEv")]
            internal static extern global::System.IntPtr FlipY(global::System.IntPtr __instance);

            /// <summary>
            /// In-place, with a returned pointer. It is wrapped like every other mutator.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BAffineTransform5ResetEv")]
            internal static extern global::System.IntPtr Reset(global::System.IntPtr __instance);

            /// <summary>
            /// Returns a plain double, so no wrapping or temporary is involved.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BAffineTransform11DeterminantEv")]
            internal static extern double Determinant(global::System.IntPtr __instance);

            /// <summary>
            /// Returns a plain double like Determinant.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BAffineTransform18InverseDeterminantEv")]
            internal static extern double InverseDeterminant(global::System.IntPtr __instance);

            /// <summary>
            /// Writes the two translation values through caller-supplied pointers, which must be
            /// valid for the call.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BAffineTransform14GetTranslationEPdS0_")]
            internal static extern void GetTranslation(global::System.IntPtr __instance, double* tx, double* ty);

            /// <summary>
            /// Returns a double by value.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BAffineTransform8RotationEv")]
            internal static extern double Rotation(global::System.IntPtr __instance);

            /// <summary>
            /// Returns a double by value.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BAffineTransform5ScaleEv")]
            internal static extern double Scale(global::System.IntPtr __instance);

            /// <summary>
            /// Two output pointers that the callee fills.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BAffineTransform8GetScaleEPdS0_")]
            internal static extern void GetScale(global::System.IntPtr __instance, double* sx, double* sy);

            /// <summary>
            /// Same two-output contract as GetScale.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BAffineTransform11GetScaleAbsEPdS0_")]
            internal static extern void GetScaleAbs(global::System.IntPtr __instance, double* sx, double* sy);

            /// <summary>
            /// Fills seven output pointers and returns a one-byte bool, marshalled as I1 for the
            /// same reason as the comparison imports.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BAffineTransform19GetAffineParametersEPdS0_S0_S0_S0_S0_S0_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool GetAffineParameters(global::System.IntPtr __instance, double* translationX, double* translationY, double* rotation, double* scaleX, double* scaleY, double* shearX, double* shearY);
        }

        /// <summary>
        /// The default tolerance for IsValid, IsIdentity, IsDilation and IsEqual when the caller
        /// passes none. Changing it changes every default comparison.
        /// </summary>
        public const double KDefaultEpsilon = 1e-14;

        /// <summary>
        /// Wraps an existing native pointer without looking at the map and without recording it. A
        /// zero pointer gives null instead of a wrapper. This method does not set
        /// __ownsNativeInstance itself.
        /// </summary>
        internal static new BAffineTransform __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new BAffineTransform((__Internal*) native, skipVTables);
        }

        /// <summary>
        /// Gives back the wrapper already mapped to native if there is one, so repeated calls with
        /// the same pointer share one object. Otherwise it makes a new wrapper and records it only
        /// when saveInstance is true. Every mutating method here passes true, so a pointer they get
        /// back is looked up first. If it is this object's own __Instance, which every public
        /// constructor records, the caller receives this same wrapper.
        /// </summary>
        internal static new BAffineTransform __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            BFlattenable managed;
            // A hit is cast to BAffineTransform. A pointer mapped to a BFlattenable of another
            // type would make this cast throw.
            if (__TryGetNativeToManagedMapping(native, out managed))
                return (BAffineTransform) managed;
            var result = __CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, result);
            return result;
        }

        /// <summary>
        /// Used by the native-to-managed hooks. It throws when no mapping exists, so a hook can
        /// only run for a recorded wrapper. For an owning wrapper it calls SetupVTables, which does
        /// nothing unless the current table set reports IsTransient.
        /// </summary>
        internal static new BAffineTransform __GetInstance(global::System.IntPtr native)
        {
            BFlattenable managed;
            if (!__TryGetNativeToManagedMapping(native, out managed))
                throw new global::System.Exception("No managed instance was found");

            var result = (BAffineTransform)managed;
            if (result.__ownsNativeInstance)
                result.SetupVTables();

            return result;
        }

        /// <summary>
        /// Entry point for the value-returning methods. It hands the struct to the private
        /// constructor, which copies it into a fresh owned block.
        /// </summary>
        internal static BAffineTransform __CreateInstance(__Internal native, bool skipVTables = false)
        {
            return new BAffineTransform(native, skipVTables);
        }

        /// <summary>
        /// Allocates sizeof(__Internal) bytes of unmanaged memory and copy-constructs into it from
        /// the address of the parameter. The parameter is a local copy on this frame, and it only
        /// needs to live until cctor returns. The caller owns the new block and is responsible for
        /// FreeHGlobal, which Dispose does when __ownsNativeInstance is true.
        /// </summary>
        private static void* __CopyValue(__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BAffineTransform.__Internal));
            __Internal.cctor(ret, new global::System.IntPtr(&native));
            return (void*) ret;
        }

        /// <summary>
        /// The chained constructor first builds the wrapper over the copied block. Only afterwards
        /// does this body mark it owned and record the mapping, so the copy is freed by Dispose and
        /// can be found by pointer lookup.
        /// </summary>
        private BAffineTransform(__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// The public constructors pass null, which returns here at once and leaves allocation and
        /// table setup to them. For a real pointer it installs the destructor-only table unless
        /// skipVTables is set.
        /// </summary>
        protected BAffineTransform(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
            if (native == null)
                return;
            if (!skipVTables)
                SetupVTables(true);
        }

        /// <summary>
        /// Order matters. The block is allocated, marked owned and mapped, and then the native
        /// constructor runs. SetupVTables comes last because VTableLoader clones the table from the
        /// first word, which the native constructor has just written.
        /// </summary>
        public BAffineTransform()
            : this((void*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BAffineTransform.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.ctor(__Instance);
            // The check is true only for an exact BAffineTransform, which gets the destructor-only
            // table. A subclass gets the full managed table, so native calls to the virtual
            // members reach its overrides.
            SetupVTables(GetType().FullName == "Fentato.Interface.BAffineTransform");
        }

        /// <summary>
        /// Follows the same allocate, own, map, construct and set up tables sequence as the default
        /// constructor, with the six values passed through.
        /// </summary>
        public BAffineTransform(double sx, double shy, double shx, double sy, double tx, double ty)
            : this((void*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BAffineTransform.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.ctor(__Instance, sx, shy, shx, sy, tx, ty);
            SetupVTables(GetType().FullName == "Fentato.Interface.BAffineTransform");
        }

        /// <summary>
        /// This constructor copies copyFrom's native state into a new owned block.
        /// </summary>
        public BAffineTransform(global::Fentato.Interface.BAffineTransform copyFrom)
            : this((void*) null)
        {
            // A null copyFrom throws before any memory is allocated, so a failed call leaks
            // nothing.
            if (copyFrom is null)
                throw new global::System.ArgumentNullException("copyFrom", "Cannot be null because it is a C++ reference (&).");
            // The source pointer is read before this wrapper's block exists, and cctor then copies
            // from it into the new block.
            var __arg0 = copyFrom.__Instance;
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BAffineTransform.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.cctor(__Instance, __arg0);
            SetupVTables(GetType().FullName == "Fentato.Interface.BAffineTransform");
        }

        /// <summary>
        /// Runs the native teardown only when this wrapper owns the block. A non-owning wrapper
        /// leaves the memory to whoever allocated it.
        /// </summary>
        ~BAffineTransform()
        {
            Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
        }

        /// <summary>
        /// Returns at once when __Instance is already zero, so a second Dispose, or the finalizer
        /// after an explicit Dispose, does nothing. Otherwise it removes the mapping, puts the
        /// saved original table pointer back into the first word, optionally calls the delegate at
        /// index 6 of table 0, frees the block only if owned, and zeroes the pointer.
        /// </summary>
        protected internal override void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == IntPtr.Zero)
                return;
            // The mapping is removed first, so a hook that fires during the native teardown cannot
            // find this wrapper through __GetInstance.
            NativeToManagedMap.TryRemove(__Instance, out _);
            *(global::System.IntPtr*) (__Instance + 0) = __VTables.Tables[0];
            if (callNativeDtor)
                __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr>(0, 6, 0)(__Instance);
            // Memory this wrapper did not allocate is never freed here, even when callNativeDtor
            // is true.
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
        }

        /// <summary>
        /// Calls slot 0 of table 0 through __VTables. That slot is the one VTableLoader replaces
        /// with the IsFixedSize hook, so a subclass override reached through native code comes back
        /// to managed code.
        /// </summary>
        public override bool IsFixedSize()
        {
            var ___ret = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Func_bool___IntPtr>(0, 0, 0)(__Instance);
            return ___ret;
        }

        /// <summary>
        /// Slot 1, which matches Thunks[1], the TypeCode hook.
        /// </summary>
        public override uint TypeCode()
        {
            var ___ret = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Func_uint___IntPtr>(0, 1, 0)(__Instance);
            return ___ret;
        }

        /// <summary>
        /// Slot 2, which matches Thunks[2], the FlattenedSize hook.
        /// </summary>
        public override long FlattenedSize()
        {
            var ___ret = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Func_long___IntPtr>(0, 2, 0)(__Instance);
            return ___ret;
        }

        /// <summary>
        /// Slot 3, which matches Thunks[3], the Flatten hook. buffer and size pass through
        /// untouched.
        /// </summary>
        public override int Flatten(global::System.IntPtr buffer, long size)
        {
            var ___ret = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr_long>(0, 3, 0)(__Instance, buffer, size);
            return ___ret;
        }

        /// <summary>
        /// Uses slot 5, skipping 4. Slot 4 is the one VTableLoader fills with the AllowsTypeCode
        /// hook, which this class does not override.
        /// </summary>
        public override int Unflatten(uint code, global::System.IntPtr buffer, long size)
        {
            var ___ret = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Func_int___IntPtr_uint___IntPtr_long>(0, 5, 0)(__Instance, code, buffer, size);
            return ___ret;
        }

        /// <summary>
        /// A null point is not rejected: IntPtr.Zero goes to the native call. This differs from the
        /// methods whose parameter is a reference, which throw first.
        /// </summary>
        public void Apply(global::Fentato.Interface.BPoint point)
        {
            var __arg0 = point is null ? global::System.IntPtr.Zero : point.__Instance;
            __Internal.Apply(__Instance, __arg0);
        }

        /// <summary>
        /// Same null handling as Apply: a null point is sent as IntPtr.Zero.
        /// </summary>
        public void ApplyInverse(global::Fentato.Interface.BPoint point)
        {
            var __arg0 = point is null ? global::System.IntPtr.Zero : point.__Instance;
            __Internal.ApplyInverse(__Instance, __arg0);
        }

        /// <summary>
        /// Only the first wrapper's address is passed, so count is the caller's promise about how
        /// many points follow it in native memory.
        /// </summary>
        public void Apply(global::Fentato.Interface.BPoint points, uint count)
        {
            var __arg0 = points is null ? global::System.IntPtr.Zero : points.__Instance;
            __Internal.Apply(__Instance, __arg0, count);
        }

        /// <summary>
        /// Same start-address and count contract as the counted Apply.
        /// </summary>
        public void ApplyInverse(global::Fentato.Interface.BPoint points, uint count)
        {
            var __arg0 = points is null ? global::System.IntPtr.Zero : points.__Instance;
            __Internal.ApplyInverse(__Instance, __arg0, count);
        }

        /// <summary>
        /// The native call changes this transform in place. The returned pointer is mapped back,
        /// which yields this wrapper whenever it equals this object's __Instance.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform TranslateBy(double x, double y)
        {
            var __ret = __Internal.TranslateBy(__Instance, x, y);
            var __result0 = global::Fentato.Interface.BAffineTransform.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// delta is a reference parameter, so null throws ArgumentNullException before the native
        /// call.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform TranslateBy(global::Fentato.Interface.BPoint delta)
        {
            if (delta is null)
                throw new global::System.ArgumentNullException("delta", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = delta.__Instance;
            var __ret = __Internal.TranslateBy(__Instance, __arg0);
            var __result0 = global::Fentato.Interface.BAffineTransform.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// Same in-place update and pointer re-mapping as TranslateBy.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform PreTranslateBy(double x, double y)
        {
            var __ret = __Internal.PreTranslateBy(__Instance, x, y);
            var __result0 = global::Fentato.Interface.BAffineTransform.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// Leaves this transform unchanged. The result is built in the stack struct __ret, copied
        /// into a new owned block by __CreateInstance, and then slot 6 of the temporary's own table
        /// is invoked on the temporary. The copy must happen before that call, because the returned
        /// wrapper keeps only the heap copy.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform TranslateByCopy(double x, double y)
        {
            var __ret = new global::Fentato.Interface.BAffineTransform.__Internal();
            __Internal.TranslateByCopy(new IntPtr(&__ret), __Instance, x, y);
            var ____result0 = global::Fentato.Interface.BAffineTransform.__CreateInstance(__ret);
            // Reads the table pointer stored in the temporary's first word, takes its entry at
            // index 6 and calls it with the temporary's address. It runs exactly once per
            // temporary, after the copy.
            global::System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer<global::Fentato.Interface.Delegates.Action___IntPtr>(new IntPtr((*(void***) &__ret)[6]))((IntPtr) (&__ret));
            return ____result0;
        }

        /// <summary>
        /// Checks delta before creating the temporary, so a null delta throws with no native object
        /// left to tear down.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform TranslateByCopy(global::Fentato.Interface.BPoint delta)
        {
            if (delta is null)
                throw new global::System.ArgumentNullException("delta", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = delta.__Instance;
            var __ret = new global::Fentato.Interface.BAffineTransform.__Internal();
            __Internal.TranslateByCopy(new IntPtr(&__ret), __Instance, __arg0);
            var ____result0 = global::Fentato.Interface.BAffineTransform.__CreateInstance(__ret);
            global::System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer<global::Fentato.Interface.Delegates.Action___IntPtr>(new IntPtr((*(void***) &__ret)[6]))((IntPtr) (&__ret));
            return ____result0;
        }

        /// <summary>
        /// In-place rotation. The returned pointer is mapped back like the other mutators.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform RotateBy(double angle)
        {
            var __ret = __Internal.RotateBy(__Instance, angle);
            var __result0 = global::Fentato.Interface.BAffineTransform.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// A null center throws before the native call. The angle is passed unchanged.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform RotateBy(global::Fentato.Interface.BPoint center, double angle)
        {
            if (center is null)
                throw new global::System.ArgumentNullException("center", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = center.__Instance;
            var __ret = __Internal.RotateBy(__Instance, __arg0, angle);
            var __result0 = global::Fentato.Interface.BAffineTransform.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// In-place and re-mapped like RotateBy.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform PreRotateBy(double angleRadians)
        {
            var __ret = __Internal.PreRotateBy(__Instance, angleRadians);
            var __result0 = global::Fentato.Interface.BAffineTransform.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// Same temporary, copy, then slot-6 sequence as TranslateByCopy, with a single angle.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform RotateByCopy(double angle)
        {
            var __ret = new global::Fentato.Interface.BAffineTransform.__Internal();
            __Internal.RotateByCopy(new IntPtr(&__ret), __Instance, angle);
            var ____result0 = global::Fentato.Interface.BAffineTransform.__CreateInstance(__ret);
            global::System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer<global::Fentato.Interface.Delegates.Action___IntPtr>(new IntPtr((*(void***) &__ret)[6]))((IntPtr) (&__ret));
            return ____result0;
        }

        /// <summary>
        /// The center check happens before __ret exists, so an exception leaves no temporary
        /// behind.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform RotateByCopy(global::Fentato.Interface.BPoint center, double angle)
        {
            if (center is null)
                throw new global::System.ArgumentNullException("center", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = center.__Instance;
            var __ret = new global::Fentato.Interface.BAffineTransform.__Internal();
            __Internal.RotateByCopy(new IntPtr(&__ret), __Instance, __arg0, angle);
            var ____result0 = global::Fentato.Interface.BAffineTransform.__CreateInstance(__ret);
            global::System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer<global::Fentato.Interface.Delegates.Action___IntPtr>(new IntPtr((*(void***) &__ret)[6]))((IntPtr) (&__ret));
            return ____result0;
        }

        /// <summary>
        /// One-factor in-place scale. The result pointer is re-mapped.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform ScaleBy(double scale)
        {
            var __ret = __Internal.ScaleBy(__Instance, scale);
            var __result0 = global::Fentato.Interface.BAffineTransform.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// center is required and is checked before its address is read.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform ScaleBy(global::Fentato.Interface.BPoint center, double scale)
        {
            if (center is null)
                throw new global::System.ArgumentNullException("center", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = center.__Instance;
            var __ret = __Internal.ScaleBy(__Instance, __arg0, scale);
            var __result0 = global::Fentato.Interface.BAffineTransform.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// Two doubles in place, re-mapped.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform ScaleBy(double x, double y)
        {
            var __ret = __Internal.ScaleBy(__Instance, x, y);
            var __result0 = global::Fentato.Interface.BAffineTransform.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// center is checked, then its address is passed ahead of the two factors.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform ScaleBy(global::Fentato.Interface.BPoint center, double x, double y)
        {
            if (center is null)
                throw new global::System.ArgumentNullException("center", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = center.__Instance;
            var __ret = __Internal.ScaleBy(__Instance, __arg0, x, y);
            var __result0 = global::Fentato.Interface.BAffineTransform.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// The factors arrive as a BPoint, which must not be null.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform ScaleBy(global::Fentato.Interface.BPoint scale)
        {
            if (scale is null)
                throw new global::System.ArgumentNullException("scale", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = scale.__Instance;
            var __ret = __Internal.ScaleBy(__Instance, __arg0);
            var __result0 = global::Fentato.Interface.BAffineTransform.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// center is checked before scale, so a call with both null throws naming center, and scale
        /// is never read.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform ScaleBy(global::Fentato.Interface.BPoint center, global::Fentato.Interface.BPoint scale)
        {
            if (center is null)
                throw new global::System.ArgumentNullException("center", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = center.__Instance;
            if (scale is null)
                throw new global::System.ArgumentNullException("scale", "Cannot be null because it is a C++ reference (&).");
            var __arg1 = scale.__Instance;
            var __ret = __Internal.ScaleBy(__Instance, __arg0, __arg1);
            var __result0 = global::Fentato.Interface.BAffineTransform.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// In-place pre-scale with two factors, re-mapped.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform PreScaleBy(double x, double y)
        {
            var __ret = __Internal.PreScaleBy(__Instance, x, y);
            var __result0 = global::Fentato.Interface.BAffineTransform.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// Value-returning scale with the temporary, copy and slot-6 sequence, leaving this
        /// transform unchanged.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform ScaleByCopy(double scale)
        {
            var __ret = new global::Fentato.Interface.BAffineTransform.__Internal();
            __Internal.ScaleByCopy(new IntPtr(&__ret), __Instance, scale);
            var ____result0 = global::Fentato.Interface.BAffineTransform.__CreateInstance(__ret);
            global::System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer<global::Fentato.Interface.Delegates.Action___IntPtr>(new IntPtr((*(void***) &__ret)[6]))((IntPtr) (&__ret));
            return ____result0;
        }

        /// <summary>
        /// center is validated before __ret is created.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform ScaleByCopy(global::Fentato.Interface.BPoint center, double scale)
        {
            if (center is null)
                throw new global::System.ArgumentNullException("center", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = center.__Instance;
            var __ret = new global::Fentato.Interface.BAffineTransform.__Internal();
            __Internal.ScaleByCopy(new IntPtr(&__ret), __Instance, __arg0, scale);
            var ____result0 = global::Fentato.Interface.BAffineTransform.__CreateInstance(__ret);
            global::System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer<global::Fentato.Interface.Delegates.Action___IntPtr>(new IntPtr((*(void***) &__ret)[6]))((IntPtr) (&__ret));
            return ____result0;
        }

        /// <summary>
        /// Two-factor value result, using the same temporary handling.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform ScaleByCopy(double x, double y)
        {
            var __ret = new global::Fentato.Interface.BAffineTransform.__Internal();
            __Internal.ScaleByCopy(new IntPtr(&__ret), __Instance, x, y);
            var ____result0 = global::Fentato.Interface.BAffineTransform.__CreateInstance(__ret);
            global::System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer<global::Fentato.Interface.Delegates.Action___IntPtr>(new IntPtr((*(void***) &__ret)[6]))((IntPtr) (&__ret));
            return ____result0;
        }

        /// <summary>
        /// Null center throws before any temporary exists.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform ScaleByCopy(global::Fentato.Interface.BPoint center, double x, double y)
        {
            if (center is null)
                throw new global::System.ArgumentNullException("center", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = center.__Instance;
            var __ret = new global::Fentato.Interface.BAffineTransform.__Internal();
            __Internal.ScaleByCopy(new IntPtr(&__ret), __Instance, __arg0, x, y);
            var ____result0 = global::Fentato.Interface.BAffineTransform.__CreateInstance(__ret);
            global::System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer<global::Fentato.Interface.Delegates.Action___IntPtr>(new IntPtr((*(void***) &__ret)[6]))((IntPtr) (&__ret));
            return ____result0;
        }

        /// <summary>
        /// The factor point must be non-null. The rest follows TranslateByCopy.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform ScaleByCopy(global::Fentato.Interface.BPoint scale)
        {
            if (scale is null)
                throw new global::System.ArgumentNullException("scale", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = scale.__Instance;
            var __ret = new global::Fentato.Interface.BAffineTransform.__Internal();
            __Internal.ScaleByCopy(new IntPtr(&__ret), __Instance, __arg0);
            var ____result0 = global::Fentato.Interface.BAffineTransform.__CreateInstance(__ret);
            global::System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer<global::Fentato.Interface.Delegates.Action___IntPtr>(new IntPtr((*(void***) &__ret)[6]))((IntPtr) (&__ret));
            return ____result0;
        }

        /// <summary>
        /// Checks center first, then scale. For example, ScaleByCopy(null, null) throws for center
        /// and never creates the temporary.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform ScaleByCopy(global::Fentato.Interface.BPoint center, global::Fentato.Interface.BPoint scale)
        {
            if (center is null)
                throw new global::System.ArgumentNullException("center", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = center.__Instance;
            if (scale is null)
                throw new global::System.ArgumentNullException("scale", "Cannot be null because it is a C++ reference (&).");
            var __arg1 = scale.__Instance;
            var __ret = new global::Fentato.Interface.BAffineTransform.__Internal();
            __Internal.ScaleByCopy(new IntPtr(&__ret), __Instance, __arg0, __arg1);
            var ____result0 = global::Fentato.Interface.BAffineTransform.__CreateInstance(__ret);
            global::System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer<global::Fentato.Interface.Delegates.Action___IntPtr>(new IntPtr((*(void***) &__ret)[6]))((IntPtr) (&__ret));
            return ____result0;
        }

        /// <summary>
        /// Changes this transform and re-maps the returned pointer.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform SetScale(double scale)
        {
            var __ret = __Internal.SetScale(__Instance, scale);
            var __result0 = global::Fentato.Interface.BAffineTransform.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// Two-value form with the same re-mapping.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform SetScale(double x, double y)
        {
            var __ret = __Internal.SetScale(__Instance, x, y);
            var __result0 = global::Fentato.Interface.BAffineTransform.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// In-place shear, re-mapped.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform ShearBy(double x, double y)
        {
            var __ret = __Internal.ShearBy(__Instance, x, y);
            var __result0 = global::Fentato.Interface.BAffineTransform.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// center must be non-null and is checked before the native call.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform ShearBy(global::Fentato.Interface.BPoint center, double x, double y)
        {
            if (center is null)
                throw new global::System.ArgumentNullException("center", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = center.__Instance;
            var __ret = __Internal.ShearBy(__Instance, __arg0, x, y);
            var __result0 = global::Fentato.Interface.BAffineTransform.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// The shear values come in a BPoint that must not be null.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform ShearBy(global::Fentato.Interface.BPoint shear)
        {
            if (shear is null)
                throw new global::System.ArgumentNullException("shear", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = shear.__Instance;
            var __ret = __Internal.ShearBy(__Instance, __arg0);
            var __result0 = global::Fentato.Interface.BAffineTransform.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// center is checked before shear, so the first null argument named is center.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform ShearBy(global::Fentato.Interface.BPoint center, global::Fentato.Interface.BPoint shear)
        {
            if (center is null)
                throw new global::System.ArgumentNullException("center", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = center.__Instance;
            if (shear is null)
                throw new global::System.ArgumentNullException("shear", "Cannot be null because it is a C++ reference (&).");
            var __arg1 = shear.__Instance;
            var __ret = __Internal.ShearBy(__Instance, __arg0, __arg1);
            var __result0 = global::Fentato.Interface.BAffineTransform.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// Value-returning shear: result in __ret, owned heap copy, then slot 6 on the temporary.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform ShearByCopy(double x, double y)
        {
            var __ret = new global::Fentato.Interface.BAffineTransform.__Internal();
            __Internal.ShearByCopy(new IntPtr(&__ret), __Instance, x, y);
            var ____result0 = global::Fentato.Interface.BAffineTransform.__CreateInstance(__ret);
            global::System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer<global::Fentato.Interface.Delegates.Action___IntPtr>(new IntPtr((*(void***) &__ret)[6]))((IntPtr) (&__ret));
            return ____result0;
        }

        /// <summary>
        /// center is checked before the temporary is declared.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform ShearByCopy(global::Fentato.Interface.BPoint center, double x, double y)
        {
            if (center is null)
                throw new global::System.ArgumentNullException("center", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = center.__Instance;
            var __ret = new global::Fentato.Interface.BAffineTransform.__Internal();
            __Internal.ShearByCopy(new IntPtr(&__ret), __Instance, __arg0, x, y);
            var ____result0 = global::Fentato.Interface.BAffineTransform.__CreateInstance(__ret);
            global::System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer<global::Fentato.Interface.Delegates.Action___IntPtr>(new IntPtr((*(void***) &__ret)[6]))((IntPtr) (&__ret));
            return ____result0;
        }

        /// <summary>
        /// shear is checked before the temporary is declared.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform ShearByCopy(global::Fentato.Interface.BPoint shear)
        {
            if (shear is null)
                throw new global::System.ArgumentNullException("shear", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = shear.__Instance;
            var __ret = new global::Fentato.Interface.BAffineTransform.__Internal();
            __Internal.ShearByCopy(new IntPtr(&__ret), __Instance, __arg0);
            var ____result0 = global::Fentato.Interface.BAffineTransform.__CreateInstance(__ret);
            global::System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer<global::Fentato.Interface.Delegates.Action___IntPtr>(new IntPtr((*(void***) &__ret)[6]))((IntPtr) (&__ret));
            return ____result0;
        }

        /// <summary>
        /// Two checks in order, center then shear, both before the temporary exists.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform ShearByCopy(global::Fentato.Interface.BPoint center, global::Fentato.Interface.BPoint shear)
        {
            if (center is null)
                throw new global::System.ArgumentNullException("center", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = center.__Instance;
            if (shear is null)
                throw new global::System.ArgumentNullException("shear", "Cannot be null because it is a C++ reference (&).");
            var __arg1 = shear.__Instance;
            var __ret = new global::Fentato.Interface.BAffineTransform.__Internal();
            __Internal.ShearByCopy(new IntPtr(&__ret), __Instance, __arg0, __arg1);
            var ____result0 = global::Fentato.Interface.BAffineTransform.__CreateInstance(__ret);
            global::System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer<global::Fentato.Interface.Delegates.Action___IntPtr>(new IntPtr((*(void***) &__ret)[6]))((IntPtr) (&__ret));
            return ____result0;
        }

        /// <summary>
        /// Changes this transform using other, which the wrapper only reads by address. The
        /// returned pointer is re-mapped.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform Multiply(global::Fentato.Interface.BAffineTransform other)
        {
            if (other is null)
                throw new global::System.ArgumentNullException("other", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = other.__Instance;
            var __ret = __Internal.Multiply(__Instance, __arg0);
            var __result0 = global::Fentato.Interface.BAffineTransform.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// Same null rule and re-mapping as Multiply.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform PreMultiply(global::Fentato.Interface.BAffineTransform other)
        {
            if (other is null)
                throw new global::System.ArgumentNullException("other", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = other.__Instance;
            var __ret = __Internal.PreMultiply(__Instance, __arg0);
            var __result0 = global::Fentato.Interface.BAffineTransform.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// Same null rule and re-mapping as Multiply.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform MultiplyInverse(global::Fentato.Interface.BAffineTransform other)
        {
            if (other is null)
                throw new global::System.ArgumentNullException("other", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = other.__Instance;
            var __ret = __Internal.MultiplyInverse(__Instance, __arg0);
            var __result0 = global::Fentato.Interface.BAffineTransform.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// Same null rule and re-mapping as Multiply.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform PreMultiplyInverse(global::Fentato.Interface.BAffineTransform other)
        {
            if (other is null)
                throw new global::System.ArgumentNullException("other", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = other.__Instance;
            var __ret = __Internal.PreMultiplyInverse(__Instance, __arg0);
            var __result0 = global::Fentato.Interface.BAffineTransform.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// Handles nulls in managed code, so the native comparison only sees two real objects. Both
        /// null gives true, and exactly one null gives false. For example, a == null with a
        /// non-null a evaluates false == true, which is false.
        /// </summary>
        public static bool operator==(global::Fentato.Interface.BAffineTransform __op, global::Fentato.Interface.BAffineTransform other)
        {
            bool __opIsNull = global::System.Object.ReferenceEquals(__op, null);
            bool __otherIsNull = global::System.Object.ReferenceEquals(other, null);
            // The null test uses ReferenceEquals so that it does not call this operator again.
            if (__opIsNull || __otherIsNull)
                return __opIsNull == __otherIsNull;
            var __arg0 = __op.__Instance;
            var __arg1 = other.__Instance;
            var __ret = __Internal.OperatorEqualEqual(__arg0, __arg1);
            return __ret;
        }

        /// <summary>
        /// An obj of any other type becomes null through as. Because this is never null here, the
        /// result is then false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this == (obj as BAffineTransform);
        }

        /// <summary>
        /// Mirrors == for nulls. For example, null != a gives true != false, which is true, and
        /// only two real objects reach the native inequality.
        /// </summary>
        public static bool operator!=(global::Fentato.Interface.BAffineTransform __op, global::Fentato.Interface.BAffineTransform other)
        {
            bool __opIsNull = global::System.Object.ReferenceEquals(__op, null);
            bool __otherIsNull = global::System.Object.ReferenceEquals(other, null);
            if (__opIsNull || __otherIsNull)
                return __opIsNull != __otherIsNull;
            var __arg0 = __op.__Instance;
            var __arg1 = other.__Instance;
            var __ret = __Internal.OperatorExclaimEqual(__arg0, __arg1);
            return __ret;
        }

        /// <summary>
        /// Both operands are required. __op is checked and its address read before other is
        /// checked. The product is built in a temporary, copied into an owned block and the
        /// temporary torn down through slot 6, so neither operand is changed.
        /// </summary>
        public static global::Fentato.Interface.BAffineTransform operator*(global::Fentato.Interface.BAffineTransform __op, global::Fentato.Interface.BAffineTransform other)
        {
            if (__op is null)
                throw new global::System.ArgumentNullException("__op", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = __op.__Instance;
            if (other is null)
                throw new global::System.ArgumentNullException("other", "Cannot be null because it is a C++ reference (&).");
            var __arg1 = other.__Instance;
            var __ret = new global::Fentato.Interface.BAffineTransform.__Internal();
            __Internal.OperatorStar(new IntPtr(&__ret), __arg0, __arg1);
            var ____result0 = global::Fentato.Interface.BAffineTransform.__CreateInstance(__ret);
            global::System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer<global::Fentato.Interface.Delegates.Action___IntPtr>(new IntPtr((*(void***) &__ret)[6]))((IntPtr) (&__ret));
            return ____result0;
        }

        /// <summary>
        /// Same argument checks and temporary handling as operator*.
        /// </summary>
        public static global::Fentato.Interface.BAffineTransform operator/(global::Fentato.Interface.BAffineTransform __op, global::Fentato.Interface.BAffineTransform other)
        {
            if (__op is null)
                throw new global::System.ArgumentNullException("__op", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = __op.__Instance;
            if (other is null)
                throw new global::System.ArgumentNullException("other", "Cannot be null because it is a C++ reference (&).");
            var __arg1 = other.__Instance;
            var __ret = new global::Fentato.Interface.BAffineTransform.__Internal();
            __Internal.OperatorSlash(new IntPtr(&__ret), __arg0, __arg1);
            var ____result0 = global::Fentato.Interface.BAffineTransform.__CreateInstance(__ret);
            global::System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer<global::Fentato.Interface.Delegates.Action___IntPtr>(new IntPtr((*(void***) &__ret)[6]))((IntPtr) (&__ret));
            return ____result0;
        }

        /// <summary>
        /// Single operand. The result is a new owned transform built from a temporary in the same
        /// way as the binary operators.
        /// </summary>
        public static global::Fentato.Interface.BAffineTransform operator~(global::Fentato.Interface.BAffineTransform __op)
        {
            if (__op is null)
                throw new global::System.ArgumentNullException("__op", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = __op.__Instance;
            var __ret = new global::Fentato.Interface.BAffineTransform.__Internal();
            __Internal.OperatorTilde(new IntPtr(&__ret), __arg0);
            var ____result0 = global::Fentato.Interface.BAffineTransform.__CreateInstance(__ret);
            global::System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer<global::Fentato.Interface.Delegates.Action___IntPtr>(new IntPtr((*(void***) &__ret)[6]))((IntPtr) (&__ret));
            return ____result0;
        }

        /// <summary>
        /// Forwards the tolerance to the native check. Passing no argument uses KDefaultEpsilon.
        /// </summary>
        public bool IsValid(double epsilon = KDefaultEpsilon)
        {
            var __ret = __Internal.IsValid(__Instance, epsilon);
            return __ret;
        }

        /// <summary>
        /// Same default-tolerance rule as IsValid.
        /// </summary>
        public bool IsIdentity(double epsilon = KDefaultEpsilon)
        {
            var __ret = __Internal.IsIdentity(__Instance, epsilon);
            return __ret;
        }

        /// <summary>
        /// Same default-tolerance rule as IsValid.
        /// </summary>
        public bool IsDilation(double epsilon = KDefaultEpsilon)
        {
            var __ret = __Internal.IsDilation(__Instance, epsilon);
            return __ret;
        }

        /// <summary>
        /// other is required even though the comparison only reads it. A null throws before the
        /// native call.
        /// </summary>
        public bool IsEqual(global::Fentato.Interface.BAffineTransform other, double epsilon = KDefaultEpsilon)
        {
            if (other is null)
                throw new global::System.ArgumentNullException("other", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = other.__Instance;
            var __ret = __Internal.IsEqual(__Instance, __arg0, epsilon);
            return __ret;
        }

        /// <summary>
        /// Changes this transform in place and re-maps the result pointer. Nothing here checks the
        /// determinant first.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform Invert()
        {
            var __ret = __Internal.Invert(__Instance);
            var __result0 = global::Fentato.Interface.BAffineTransform.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// In-place, re-mapped.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform FlipX()
        {
            var __ret = __Internal.FlipX(__Instance);
            var __result0 = global::Fentato.Interface.BAffineTransform.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// In-place, re-mapped.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform FlipY()
        {
            var __ret = __Internal.FlipY(__Instance);
            var __result0 = global::Fentato.Interface.BAffineTransform.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// In-place, re-mapped like every other mutator.
        /// </summary>
        public global::Fentato.Interface.BAffineTransform Reset()
        {
            var __ret = __Internal.Reset(__Instance);
            var __result0 = global::Fentato.Interface.BAffineTransform.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// Plain value call with no wrapping.
        /// </summary>
        public double Determinant()
        {
            var __ret = __Internal.Determinant(__Instance);
            return __ret;
        }

        /// <summary>
        /// Plain value call with no wrapping.
        /// </summary>
        public double InverseDeterminant()
        {
            var __ret = __Internal.InverseDeterminant(__Instance);
            return __ret;
        }

        public double Rotation()
        {
            var __ret = __Internal.Rotation(__Instance);
            return __ret;
        }

        public double Scale()
        {
            var __ret = __Internal.Scale(__Instance);
            return __ret;
        }

        /// <summary>
        /// Static factory. It constructs into a stack temporary, copies it into an owned heap block
        /// through __CreateInstance, then invokes slot 6 of the temporary's table on the temporary.
        /// Each call returns a distinct owning wrapper.
        /// </summary>
        public static global::Fentato.Interface.BAffineTransform AffineTranslation(double x, double y)
        {
            var __ret = new global::Fentato.Interface.BAffineTransform.__Internal();
            __Internal.AffineTranslation(new IntPtr(&__ret), x, y);
            var ____result0 = global::Fentato.Interface.BAffineTransform.__CreateInstance(__ret);
            global::System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer<global::Fentato.Interface.Delegates.Action___IntPtr>(new IntPtr((*(void***) &__ret)[6]))((IntPtr) (&__ret));
            return ____result0;
        }

        /// <summary>
        /// Same factory pattern as AffineTranslation, with one angle.
        /// </summary>
        public static global::Fentato.Interface.BAffineTransform AffineRotation(double angle)
        {
            var __ret = new global::Fentato.Interface.BAffineTransform.__Internal();
            __Internal.AffineRotation(new IntPtr(&__ret), angle);
            var ____result0 = global::Fentato.Interface.BAffineTransform.__CreateInstance(__ret);
            global::System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer<global::Fentato.Interface.Delegates.Action___IntPtr>(new IntPtr((*(void***) &__ret)[6]))((IntPtr) (&__ret));
            return ____result0;
        }

        /// <summary>
        /// Two-factor factory using the same temporary handling.
        /// </summary>
        public static global::Fentato.Interface.BAffineTransform AffineScaling(double x, double y)
        {
            var __ret = new global::Fentato.Interface.BAffineTransform.__Internal();
            __Internal.AffineScaling(new IntPtr(&__ret), x, y);
            var ____result0 = global::Fentato.Interface.BAffineTransform.__CreateInstance(__ret);
            global::System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer<global::Fentato.Interface.Delegates.Action___IntPtr>(new IntPtr((*(void***) &__ret)[6]))((IntPtr) (&__ret));
            return ____result0;
        }

        /// <summary>
        /// One-factor factory. Overload resolution by argument count picks it over the two-factor
        /// form.
        /// </summary>
        public static global::Fentato.Interface.BAffineTransform AffineScaling(double scale)
        {
            var __ret = new global::Fentato.Interface.BAffineTransform.__Internal();
            __Internal.AffineScaling(new IntPtr(&__ret), scale);
            var ____result0 = global::Fentato.Interface.BAffineTransform.__CreateInstance(__ret);
            global::System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer<global::Fentato.Interface.Delegates.Action___IntPtr>(new IntPtr((*(void***) &__ret)[6]))((IntPtr) (&__ret));
            return ____result0;
        }

        /// <summary>
        /// Shear factory using the same temporary handling.
        /// </summary>
        public static global::Fentato.Interface.BAffineTransform AffineShearing(double x, double y)
        {
            var __ret = new global::Fentato.Interface.BAffineTransform.__Internal();
            __Internal.AffineShearing(new IntPtr(&__ret), x, y);
            var ____result0 = global::Fentato.Interface.BAffineTransform.__CreateInstance(__ret);
            global::System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer<global::Fentato.Interface.Delegates.Action___IntPtr>(new IntPtr((*(void***) &__ret)[6]))((IntPtr) (&__ret));
            return ____result0;
        }

        
        #region Virtual table interop

        /// <summary>
        /// The static field keeps the delegate reachable for the life of the process. The function
        /// pointer taken from it in VTableLoader is only valid while the delegate is alive.
        /// </summary>
        private static global::Fentato.Interface.Delegates.Func_bool___IntPtr _IsFixedSizeDelegateInstance;

        /// <summary>
        /// Runs when native code calls the IsFixedSize slot of a managed table. It finds the
        /// wrapper for the native pointer and calls the virtual method, so a subclass override
        /// wins.
        /// </summary>
        private static bool _IsFixedSizeDelegateHook(global::System.IntPtr __instance)
        {
            return __GetInstance(__instance).IsFixedSize();
        }

        /// <summary>
        /// Kept alive for the same reason as _IsFixedSizeDelegateInstance.
        /// </summary>
        private static global::Fentato.Interface.Delegates.Func_uint___IntPtr _TypeCodeDelegateInstance;

        /// <summary>
        /// Forwards the native TypeCode slot to the managed virtual. It throws through
        /// __GetInstance if the pointer is not mapped.
        /// </summary>
        private static uint _TypeCodeDelegateHook(global::System.IntPtr __instance)
        {
            return __GetInstance(__instance).TypeCode();
        }

        /// <summary>
        /// Kept alive for the same reason as _IsFixedSizeDelegateInstance.
        /// </summary>
        private static global::Fentato.Interface.Delegates.Func_long___IntPtr _FlattenedSizeDelegateInstance;

        /// <summary>
        /// Forwards the FlattenedSize slot to the mapped wrapper.
        /// </summary>
        private static long _FlattenedSizeDelegateHook(global::System.IntPtr __instance)
        {
            return __GetInstance(__instance).FlattenedSize();
        }

        /// <summary>
        /// Kept alive for the same reason as _IsFixedSizeDelegateInstance.
        /// </summary>
        private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr_long _FlattenDelegateInstance;

        /// <summary>
        /// Forwards buffer and size unchanged to the mapped wrapper's Flatten.
        /// </summary>
        private static int _FlattenDelegateHook(global::System.IntPtr __instance, global::System.IntPtr buffer, long size)
        {
            return __GetInstance(__instance).Flatten(buffer, size);
        }

        /// <summary>
        /// The delegate type comes from Fentato.Support rather than Fentato.Interface. It is still
        /// stored statically so its thunk stays valid.
        /// </summary>
        private static global::Fentato.Support.Delegates.Func_bool___IntPtr_uint _AllowsTypeCodeDelegateInstance;

        /// <summary>
        /// Calls AllowsTypeCode, which this class inherits rather than overrides. The slot still
        /// routes to a managed subclass override when one exists.
        /// </summary>
        private static bool _AllowsTypeCodeDelegateHook(global::System.IntPtr __instance, uint code)
        {
            return __GetInstance(__instance).AllowsTypeCode(code);
        }

        /// <summary>
        /// Kept alive for the same reason as _IsFixedSizeDelegateInstance.
        /// </summary>
        private static global::Fentato.Interface.Delegates.Func_int___IntPtr_uint___IntPtr_long _UnflattenDelegateInstance;

        /// <summary>
        /// Forwards code, buffer and size to the mapped wrapper's Unflatten.
        /// </summary>
        private static int _UnflattenDelegateHook(global::System.IntPtr __instance, uint code, global::System.IntPtr buffer, long size)
        {
            return __GetInstance(__instance).Unflatten(code, buffer, size);
        }

        /// <summary>
        /// Backs Thunks[6], which both cloned tables install at index 7.
        /// </summary>
        private static global::Fentato.Interface.Delegates.Action___IntPtr _dtorDelegateInstance;

        /// <summary>
        /// Disposes the mapped wrapper with the native teardown enabled. It relies on the wrapper
        /// still being in the map when the native side calls it, because __GetInstance throws
        /// otherwise.
        /// </summary>
        private static void _dtorDelegateHook(global::System.IntPtr __instance)
        {
            var __dummy = __GetInstance(__instance);
            __dummy.Dispose(disposing: true, callNativeDtor: true);
        }

        /// <summary>
        /// The table set used by the virtual members and by Dispose. Its Tables[0] is the original
        /// native table pointer, not the managed clone.
        /// </summary>
        internal override global::CppSharp.Runtime.VTables __VTables
        {
            get
            {
                // Filled lazily from the object's first word on first access. The first access
                // must therefore come after the native constructor has written it.
                if (__vtables.IsEmpty)
                {
                    __vtables.Tables = new[] { *(global::System.IntPtr*)(__Instance + 0) };
                }
                return __vtables;
            }
            set
            {
                __vtables = value;
            }
        }

        /// <summary>
        /// Replaces the table set only when the current one reports IsTransient.
        /// VTableLoader.SetupVTables both writes the managed table into the object and returns the
        /// shared set, which is stored here.
        /// </summary>
        internal override void SetupVTables(bool destructorOnly = false)
        {
            if (__VTables.IsTransient)
                this.__VTables = VTableLoader.SetupVTables(__Instance, destructorOnly: destructorOnly);
        }

        /// <summary>
        /// Builds one pair of cloned function tables shared by every instance: a full table whose
        /// slots call the managed hooks, and a destructor-only table. It installs one of them into
        /// each object's first word.
        /// </summary>
        internal static class VTableLoader
        {
            /// <summary>
            /// volatile, so a thread that reads true outside the lock also sees the table writes
            /// made before the flag was set.
            /// </summary>
            private static volatile bool initialized;

            /// <summary>
            /// A one-element array holding the full managed table. The array also serves as the
            /// lock object in SetupVTables.
            /// </summary>
            private static readonly unsafe global::System.IntPtr*[] ManagedVTables;

            /// <summary>
            /// A one-element array holding the table with only the destructor-hook slot replaced.
            /// </summary>
            private static readonly unsafe global::System.IntPtr*[] ManagedVTablesDtorOnly;

            /// <summary>
            /// Seven unmanaged function pointers. The static constructor fixes their order: indices
            /// 0–5 are the six virtual hooks and index 6 is the destructor hook.
            /// </summary>
            private static readonly IntPtr[] Thunks;

            /// <summary>
            /// The shared set returned from every SetupVTables call. Tables[0] is the native table
            /// pointer of the first instance seen.
            /// </summary>
            private static global::CppSharp.Runtime.VTables VTables;

            /// <summary>
            /// Passed to every CloneTable call and kept for the loader's lifetime, because the
            /// field is static and read-only.
            /// </summary>
            private static readonly
                global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles;

            /// <summary>
            /// Runs once, before the loader is first used. It creates every delegate and thunk
            /// before any table can refer to them.
            /// </summary>
            unsafe static VTableLoader()
            {
                ManagedVTables = new global::System.IntPtr*[1];
                ManagedVTablesDtorOnly = new global::System.IntPtr*[1];
                Thunks = new IntPtr[7];
                SafeHandles = new System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle>();
                // The field is null at this point, so += simply assigns the hook method as the
                // delegate.
                _IsFixedSizeDelegateInstance += _IsFixedSizeDelegateHook;
                _TypeCodeDelegateInstance += _TypeCodeDelegateHook;
                _FlattenedSizeDelegateInstance += _FlattenedSizeDelegateHook;
                _FlattenDelegateInstance += _FlattenDelegateHook;
                _AllowsTypeCodeDelegateInstance += _AllowsTypeCodeDelegateHook;
                _UnflattenDelegateInstance += _UnflattenDelegateHook;
                _dtorDelegateInstance += _dtorDelegateHook;
                // Taken only after every delegate field is set. Each pointer stays valid as long
                // as its static field keeps the delegate alive.
                Thunks[0] = Marshal.GetFunctionPointerForDelegate(_IsFixedSizeDelegateInstance);
                Thunks[1] = Marshal.GetFunctionPointerForDelegate(_TypeCodeDelegateInstance);
                Thunks[2] = Marshal.GetFunctionPointerForDelegate(_FlattenedSizeDelegateInstance);
                Thunks[3] = Marshal.GetFunctionPointerForDelegate(_FlattenDelegateInstance);
                Thunks[4] = Marshal.GetFunctionPointerForDelegate(_AllowsTypeCodeDelegateInstance);
                Thunks[5] = Marshal.GetFunctionPointerForDelegate(_UnflattenDelegateInstance);
                Thunks[6] = Marshal.GetFunctionPointerForDelegate(_dtorDelegateInstance);
            }

            public static unsafe global::CppSharp.Runtime.VTables SetupVTables(IntPtr instance,
                bool destructorOnly = false)
            {
                // Double-checked locking over a volatile flag builds the shared tables once.
                // initialized is set inside the lock, after the tables are filled. The first
                // instance to arrive supplies the native table that is cloned, and every later
                // instance shares the result.
                if (!initialized)
                {
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {
                            // Records the first instance's original table pointer. Dispose later
                            // writes this back into objects before any native teardown.
                            VTables.Tables = new[] {*(global::System.IntPtr*) (instance + 0)};
                            // One method cache per table. Only table 0 exists here.
                            VTables.Methods = new Delegate[1][];

                            // Both clones use the same CloneTable arguments, 0, 12 and 2, so they
                            // start identical. They differ only in the slots written afterwards.
                            ManagedVTablesDtorOnly[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 12, 2);
                            // The destructor-only table replaces index 7 alone. All other entries
                            // stay the cloned native ones.
                            ManagedVTablesDtorOnly[0][7] = Thunks[6];

                            // The full table gets indices 0–5 set to Thunks[0]–Thunks[5] and index
                            // 7 set to Thunks[6]. Index 6 keeps the cloned value.
                            ManagedVTables[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 12, 2);
                            *ManagedVTables[0] = Thunks[0];
                            ManagedVTables[0][1] = Thunks[1];
                            ManagedVTables[0][2] = Thunks[2];
                            ManagedVTables[0][3] = Thunks[3];
                            ManagedVTables[0][4] = Thunks[4];
                            ManagedVTables[0][5] = Thunks[5];
                            ManagedVTables[0][7] = Thunks[6];

                            // Sized to the same 12 passed to CloneTable.
                            VTables.Methods[0] = new Delegate[12];
                            // Set last, inside the lock, so no thread sees true before both tables
                            // are complete.
                            initialized = true;
                        }
                    }
                }

                // Runs on every call, not only the first. Each object gets its first word pointed
                // at one of the shared tables, so all instances of one kind share a single managed
                // table.
                if (destructorOnly)
                {
                    *(global::System.IntPtr*) (instance + 0) = (IntPtr) ManagedVTablesDtorOnly[0];
                }
                else
                {
                    *(global::System.IntPtr*) (instance + 0) = (IntPtr) ManagedVTables[0];
                }

                // Every caller gets the same set, whose Tables[0] came from the first instance.
                // This is correct only while all instances start with the same native table.
                return VTables;
            }
        }

        #endregion
    }
}
