/*
 * Holds spreadsheet reading settings: the header row index, the sheet name and an IgnoreHeader
 * flag.
 */
namespace Ixdalin.ST.SystemsDesigner.Foundation;

public class ExcelReaderOptions
{
	public int HeaderRow { get; set; }

	public string SpreadSheetName { get; set; }

	public bool IgnoreHeader { get; set; }
}
