/*
 * Implicitly numbered operations 0 to 3, so inserting or reordering members shifts the values.
 */
namespace Fentato.Interface;

public enum InputMethodOp : uint
{
    InputMethodStarted,
    InputMethodStopped,
    InputMethodChanged,
    InputMethodLocationRequest
}
