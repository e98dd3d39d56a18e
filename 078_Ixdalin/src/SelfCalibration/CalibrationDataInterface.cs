/*
 * Declares the contracts for moving CalibrationData: an importer that supplies the data and raises
 * CalibrationDataChanged, and an exporter that builds its user interface inside a parent control
 * and receives the data.
 */
using System.Windows.Forms;

namespace Ixdalin.SelfCalibration
{
/**
 * Provides import of calibration data
 **/
public delegate void CalibrationDataChangedHandler(CalibrationData data);
public interface IDataImport
{
  string Name
  {
    get;
  }
  event CalibrationDataChangedHandler CalibrationDataChanged;
  CalibrationData GetCalibrationData();
}

/**
 * Provides export of calibration data
 **/
public interface IDataExport
{
  string Name
  {
    get;
  }
  void InitializeUserInterface(Control parent);
  void SetCalibrationData(CalibrationData data);
}


}
