/*
 * Exception subclass with the three usual constructors, each passing its arguments unchanged to
 * the matching Exception base constructor.
 */
using System.Diagnostics.CodeAnalysis;

namespace Jalnovik.TestTools;

[SuppressMessage("Roslynator", "RCS1194:Implement exception constructors.", Justification = "<Pending>")]
public class MockCustomException : Exception {

    public MockCustomException()
        : base() { }

    public MockCustomException(string message)
        : base(message) { }

    public MockCustomException(string message, Exception innerException)
        : base(message, innerException) { }
}
