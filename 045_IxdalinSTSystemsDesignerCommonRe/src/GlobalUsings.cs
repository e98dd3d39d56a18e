global using Ixdalin.ST.SystemsDesigner.Common.UI;
global using Ixdalin.ST.SystemsDesigner.Foundation;
