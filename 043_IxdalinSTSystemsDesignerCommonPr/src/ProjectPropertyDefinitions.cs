/*
 * Property identifiers used as keys, each equal to its own constant name.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Projects.Imp
{
  public static class ProjectPropertyDefinitions
  {
    public const string ProjectName = nameof(ProjectName);

    public const string ProjectDescription = nameof(ProjectDescription);
  }
}
