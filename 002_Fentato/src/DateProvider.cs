/*
 * Exposes the system's current UTC time through the DateProviding interface.
 */
using System;

namespace Fentato
{
    public class DateProvider
        : DateProviding
    {
        public DateTime UtcNow => DateTime.UtcNow;
    }
}
