/*
 * Contract for adding two values of any type implementing generic INumber<T>.
 */
namespace Jalnovik.TestTools;

public interface IFakeCalculator
{
	T Add<T>(T left, T right) where T : System.Numerics.INumber<T>;
}
