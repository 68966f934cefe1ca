/*
 * Backs a maintenance plugin's report settings: name, format, file name type, language, sequence,
 * email expression and web publishing flag. All of these are read and written through a data
 * adapter built from native properties. The constructor starts an async fetch of the available
 * reports and fills the format, file name type and language choices. An email list view model
 * edits the email expression and pushes its changes back. Any change to publishing, emails or
 * format reruns object validation into BusinessErrors, which is where the class-level email-or-web
 * rule reports.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;
using System.Windows.Controls;
using System.Linq;
using Velraren.Net.Console.Common;
using Velraren.Net.Console.Controls;
using Velraren.Zalrivo.Util;
using Velraren.Net.Console.Infrastructure.Common;
using Velraren.Net.Console.MaintainancePlugin.Controls;
using Velraren.Net.Console.ZalrivoServiceConnectionPoint;
using Velraren.Net.Console.Strings;
using Velraren.Zalrivo.MaintainancePlugin.Iface;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console.MaintainancePlugin.ViewModels
{
  /// <summary>
  /// Because the attribute is on the class, the validator receives this whole object rather than a
  /// single property value.
  /// </summary>
  [EmailsOrWebValidation]
  public class ReportsPluginViewModel : ViewModelBase
  {
    #region Fields (7)

    private ReportsDataAdapter _reportsDataAdapter;
    private ObservableCollection<FileNameType> _fileNameTypes;
    private ObservableCollection<ReportFormat> _reportFormats;
    private ObservableCollection<Report> _reportNames;
    private ObservableCollection<Language> _languages;
    private EmailListViewModel _emailListViewModel;
    private ObservableCollection<ValidationResult> _businessErrors;
    #endregion // Fields

    #region Constructors (1)

    public ReportsPluginViewModel(IEnumerable<NativeProperty> nativeProperties)
    {
      _reportsDataAdapter = new ReportsDataAdapter(nativeProperties);

      // Only these three properties feed the class-level rule, so only their changes rerun it, and
      // other edits leave BusinessErrors unchanged.
      PropertyChanged += (sender, e) =>
      {
        if (e.PropertyName == "PublishOnWeb" 
            || e.PropertyName == "EmailsExpression" 
            || e.PropertyName == "ReportFormat")
        {
          PerformObjectValidation();
        }
      };

      // Fetch reports list
      ZalrivoApplication.ZalrivoConnectionPoint.GetReportsCompleted += OnGetReportsCompleted;
      // The handler attached above detaches itself when the fetch completes.
      ZalrivoApplication.ZalrivoConnectionPoint.GetReportsAsync();

      ReportFormats = EnumHelper.GetValues<ReportFormat>().ToObservableCollection();
      FileNameTypes = EnumHelper.GetValues<FileNameType>().ToObservableCollection();
      Languages = Velraren.Net.Console.Common.Language.GetLanguages();
      // The email list starts from the expression the adapter already holds, and its edits return
      // through OnEmailListViewModelPropertyChanged.
      EmailListViewModel = new EmailListViewModel(EmailsExpression);

      // Validation runs once up front because the handler above only reacts to later changes, so
      // errors in the loaded settings show at once.
      PerformObjectValidation();
    }

    private void OnGetReportsCompleted(object sender, GetReportsCompletedEventArgs e)
    {
      ZalrivoApplication.ZalrivoConnectionPoint.GetReportsCompleted -= OnGetReportsCompleted;

      if (e.Error != null)
      {
        new ErrorWindow(e.Error).Show();
      }
      else
      {
        ReportNames = e.Result;
        if (String.IsNullOrEmpty(ReportName) && e.Result.Count > 0)
        {
          // Only a missing name gets a default: the first report returned. An empty result leaves
          // the name empty.
          ReportName = e.Result.First().Name;
        }
      }
    }

    private void PerformObjectValidation()
    {
      // Replaces the collection with the current results of the base Validate(false), raising
      // BusinessErrors each time.
      BusinessErrors = Validate(false).ToObservableCollection();
    }

    #endregion // Constructors

    #region Properties (15)

    public IEnumerable<string> Emails
    {
      get { return _reportsDataAdapter.Emails; }
    }

    public String EmailsExpression
    {
      get { return _reportsDataAdapter.EmailsExpression; }
      set
      {
        _reportsDataAdapter.EmailsExpression = value;
        RaisePropertyChanged("EmailsExpression");
      }
    }

    [Required]
    public FileNameType FileNameType
    {
      get { return _reportsDataAdapter.FileNameType; }
      set
      {
        _reportsDataAdapter.FileNameType = value;
        RaisePropertyChanged("FileNameType");
      }
    }

    public ObservableCollection<FileNameType> FileNameTypes 
    {
      get { return _fileNameTypes ?? (_fileNameTypes = new ObservableCollection<FileNameType>()); }
      set
      {
        _fileNameTypes = value;
        RaisePropertyChanged("FileNameTypes");
      }
    }

    public Boolean PublishOnWeb
    {
      get { return _reportsDataAdapter.PublishOnWeb; }
      set
      {
        _reportsDataAdapter.PublishOnWeb = value;
        RaisePropertyChanged("PublishOnWeb");
      }
    }

    [Required]
    public ReportFormat ReportFormat
    {
      get { return _reportsDataAdapter.ReportFormat; }
      set 
      { 
        _reportsDataAdapter.ReportFormat = value; 
        RaisePropertyChanged("ReportFormat");
      }
    }

    public ObservableCollection<ReportFormat> ReportFormats 
    {
      get { return _reportFormats ?? (_reportFormats = new ObservableCollection<ReportFormat>()); }
      set
      {
        _reportFormats = value;
        RaisePropertyChanged("ReportFormats");
      }
    }

    /// <summary>
    /// Required rejects a null or empty string, so a name left empty, for example after an empty
    /// report list, fails here.
    /// </summary>
    [Required(ErrorMessage = "@L0660")]
    public String ReportName
    {
      get { return _reportsDataAdapter.ReportName; }
      set 
      { 
        _reportsDataAdapter.ReportName = value; 
        RaisePropertyChanged("ReportName");
      }
    }

    public ObservableCollection<Report> ReportNames 
    {
      get { return _reportNames ?? (_reportNames = new ObservableCollection<Report>()); }
      set
      {
        _reportNames = value;
        RaisePropertyChanged("ReportNames");
        RaisePropertyChanged("ReportName"); // Count changed so it is necessary to repopulate the ReportName category combobox
      }
    }

    public String Language
    {
      get { return _reportsDataAdapter.Language; }
      set
      {
        _reportsDataAdapter.Language = value;
        RaisePropertyChanged("Language");
      }
    }

    public ObservableCollection<Language> Languages 
    {
      get { return _languages ?? (_languages = new ObservableCollection<Language>()); }
      set
      {
        _languages = value;
        RaisePropertyChanged("Languages");
      }
    }

    public Int32 Sequence
    {
      get { return _reportsDataAdapter.Sequence; }
      set
      {
        _reportsDataAdapter.Sequence = value;
        RaisePropertyChanged("Sequence");
      }
    }

    public EmailListViewModel EmailListViewModel
    {
      get { return _emailListViewModel; }
      set 
      { 
        _emailListViewModel = value;
        // Each assigned instance gets a subscription, so its email edits reach EmailsExpression
        // and its error changes are forwarded.
        _emailListViewModel.PropertyChanged += OnEmailListViewModelPropertyChanged;
        RaisePropertyChanged("EmailListViewModel");
      }
    }

    public override bool IsValid
    {
      get
      {
        // IsValid is false until the email list view model exists, and after that both the email
        // list and this model must be valid.
        if (_emailListViewModel == null)
        {
          return false;
        }

        return _emailListViewModel.IsValid && base.IsValid;
      }
    }

    public ObservableCollection<ValidationResult> BusinessErrors
    {
      get { return _businessErrors ?? (_businessErrors = new ObservableCollection<ValidationResult>()); }
      set
      {
        _businessErrors = value;
        RaisePropertyChanged("BusinessErrors");
      }
    }

    #endregion // Properties

    #region Methods (1)

    // Private Methods (1) 

    private void OnEmailListViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == "EmailsExpression")
      {
        // Setting EmailsExpression raises its change, which the constructor's handler turns into a
        // validation rerun.
        EmailsExpression = EmailListViewModel.EmailsExpression;
      }

      // This is called for every property change of the email list, not only for the expression.
      HandleHasErrorsChanged(sender, e);
    }

    #endregion // Methods
  }
}
