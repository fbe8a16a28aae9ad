/*
 * Declares the bath room type as a DESroom subclass that adds no members of its own.
 */
namespace landaRia.Project.Bath
{
  using Utilities.Core;

  public class DESbath : DESroom
  {
  }
}
