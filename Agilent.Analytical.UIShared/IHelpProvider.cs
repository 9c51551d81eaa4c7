/*
 * Declares a contract for showing a help topic named by a string.
 */
namespace Agilent.Analytical.UIShared
{
  public interface IHelpProvider
  {
    void ShowHelpTopic(string helpTopic);
  }
}
