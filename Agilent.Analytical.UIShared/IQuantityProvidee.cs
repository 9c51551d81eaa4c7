/*
 * Contract for objects that a QuantityProvider specializes and that take a write-only numeric
 * format string.
 */
namespace Agilent.Analytical.UIShared
{
  public interface IQuantityProvidee
  {
    void Specialize(QuantityProvider qtyProvider, QPInfo info);
    string NumericFormat { set;}
  }
}
