/*
 * Names the three states a recent project can be in.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Projects.UI {
    public enum RecentProjectStatus {
        Closed,
        Opened,
        Opening,
    }
}
