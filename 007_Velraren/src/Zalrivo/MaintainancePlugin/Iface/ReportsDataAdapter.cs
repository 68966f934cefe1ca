/*
 * Adapts a report job's settings: name, format, file-name type, web publishing, recipient emails,
 * sequence and language. All seven native properties are found once in the constructor. Each C#
 * property converts between its typed value and the stored text through NativePropertiesAdapter.
 */
namespace Velraren.Zalrivo.MaintainancePlugin.Iface
{
  using System.Collections.Generic;
  using System;
  using System.Linq;
  using Velraren.Zalrivo.Model;
  using Velraren.Zalrivo.Model.Helpers;

	public class ReportsDataAdapter
	{
    #region Constants and Fields

    private readonly NativePropertiesAdapter _adapter;
    private NativeProperty _reportNameProperty;
    private NativeProperty _reportFormatProperty;
    private NativeProperty _fileNameTypeProperty;
    private NativeProperty _generateToWebProperty;
    private NativeProperty _emailsExpressionProperty;
    private NativeProperty _sequenceProperty;
    private NativeProperty _languageProperty;

    #endregion

    #region Constructors and Destructors

    /// <summary>
    /// Null throws ArgumentNullException; otherwise every lookup runs here, so each getter and
    /// setter afterwards works on these cached properties.
    /// </summary>
    public ReportsDataAdapter(IEnumerable<NativeProperty> nativeProperties)
    {
      if (nativeProperties == null)
      {
        throw new ArgumentNullException("nativeProperties");
      }

      _adapter = new NativePropertiesAdapter(nativeProperties);
      _reportNameProperty = _adapter.FindProperty("avastcfg://zalrivo/maintainance/reports/ReportName");
      _reportFormatProperty = _adapter.FindProperty("avastcfg://zalrivo/maintainance/reports/ReportFormat");
      _fileNameTypeProperty = _adapter.FindProperty("avastcfg://zalrivo/maintainance/reports/FileNameType");
      _generateToWebProperty = _adapter.FindProperty("avastcfg://zalrivo/maintainance/reports/PublishOnWeb");
      _emailsExpressionProperty = _adapter.FindProperty("avastcfg://zalrivo/maintainance/reports/EmailsExpression");
      _sequenceProperty = _adapter.FindProperty("avastcfg://zalrivo/maintainance/reports/Sequence");
      _languageProperty = _adapter.FindProperty("avastcfg://zalrivo/maintainance/reports/LanguageCode");
    }


    #endregion

    #region Public Properties

    public string ReportName
    {
      get { return _reportNameProperty.PropertyValue; }
      set { _reportNameProperty.PropertyValue = value; }
    }

    public ReportFormat ReportFormat
    {
      get
      {
        // Stored as integer text; the cast accepts any number, including ones that no ReportFormat
        // member has.
        return (ReportFormat)_adapter.ConvertToInt(_reportFormatProperty.PropertyValue);
      }
      set { _reportFormatProperty.PropertyValue= _adapter.ConvertToString((int)value); }
    }

    public FileNameType FileNameType
    {
      get
      {
        return (FileNameType)_adapter.ConvertToInt(_fileNameTypeProperty.PropertyValue);
      }
      // Enum values are written as their integer converted to text, matching how the getter reads
      // them.
      set { _fileNameTypeProperty.PropertyValue= _adapter.ConvertToString((int)value); }
    }

    public bool PublishOnWeb
    {
      get
      {
        // The flag comes from the PublishOnWeb path; its text form is whatever ConvertToString
        // produces for a bool.
        return _adapter.ConvertToBool(_generateToWebProperty.PropertyValue);
      }
      set { _generateToWebProperty.PropertyValue= _adapter.ConvertToString(value); }
    }

    public string EmailsExpression
    {
      get { return _emailsExpressionProperty.PropertyValue; }
      // Stored unchanged; Emails splits it on semicolons.
      set { _emailsExpressionProperty.PropertyValue = value; }
    }

    public IEnumerable<string> Emails
    {
      get
      {
        // Example: "a@x;b@x" gives two addresses; an empty expression gives one empty entry.
        var emails = EmailsExpression.Split(';');
        // Copies the split parts into a new list on each read.
        return emails.Select(x => x).ToList();
      }
    }

    public int Sequence
    {
      get
      {
        // Numeric text converted through the adapter, as with the enum properties but without a
        // cast.
        return _adapter.ConvertToInt(_sequenceProperty.PropertyValue);
      }
      set { _sequenceProperty.PropertyValue = _adapter.ConvertToString(value); }
    }

    public string Language
    {
      get { return _languageProperty.PropertyValue; }
      set { _languageProperty.PropertyValue = value; }
    }

    #endregion
	}
}
