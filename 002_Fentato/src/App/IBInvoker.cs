using System;

namespace Fentato.App;

/// <summary>
/// This provides a pure virtual interface for BInvoker (and inherited classes).
/// </summary>
public unsafe interface IBInvoker : IDisposable
{
    /// <summary>
    /// Set the invoker message.
    /// </summary>
    int SetMessage(BMessage message);

    /// <summary>
    /// Get the invoker Message.
    /// </summary>
    BMessage Message();

    /// <summary>
    /// Get the invoker message command.
    /// </summary>
    uint Command();

    /// <summary>
    /// Set the invoker target messenger target.<br/>
    /// The target shall always be owned by a BLooper.
    /// </summary>
    int SetTarget(BHandler handler, BLooper? looper = null);

    /// <summary>
    /// Set the invoker target messenger target.
    /// </summary>
    int SetTarget(BMessenger messenger);

    /// <summary>
    /// Reports whether the current target lives in this team, as opposed to being reachable only
    /// through a messenger.
    /// </summary>
    bool IsTargetLocal();

    /// <summary>
    /// Get the invoker Target.
    /// </summary>
    BHandler Target(BLooper? _looper = null);

    /// <summary>
    /// Get the invoker BMessenger.
    /// </summary>
    BMessenger Messenger();

    /// <summary>
    /// Set the handler to be sent with a BMessage as a <c>B_REPLY</c> message.
    /// </summary>
    int SetHandlerForReply(BHandler handler);

    /// <summary>
    /// Get the handler to which the reply to this method&apos;s message will be directed.
    /// </summary>
    BHandler HandlerForReply();

    /// <summary>
    /// Call the hook function in the target message.
    /// </summary>
    int Invoke(BMessage? message = null);

    /// <summary>
    /// Invokes the invoker behavior based on kind.
    /// </summary>
    int InvokeNotify(BMessage message, uint kind = 1128879691U);

    /// <summary>
    /// The timeout is a 64-bit value. It is forwarded as-is, and the long type matches the long
    /// callbacks in Delegates.
    /// </summary>
    int SetTimeout(long timeout);

    /// <summary>
    /// Returns the value last set through SetTimeout.
    /// </summary>
    long Timeout();

    /// <summary>
    /// This is the address of the native object behind the implementation.
    /// </summary>
    nint __Instance { get; }
    /// <summary>
    /// This is the address of the BInvoker part of the native object, which can differ from
    /// __Instance when BInvoker is one of several bases.
    /// </summary>
    nint __PointerToBInvoker { get; }
}
