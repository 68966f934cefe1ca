using System;
using System.Windows;
using System.Windows.Controls;
using Velraren.Net.Console.Admin.ViewModels;
using Velraren.Net.Console.Infrastructure.Events;
using Velraren.Net.Console.Strings;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console.Admin.Views
{
	public partial class UserDetailView : ChildWindow
	{
		#region constructor
		/// <summary>
		/// The user is handed to the view model; the parameterless constructor passes null, so the
		/// view model must accept a null user.
		/// </summary>
		public UserDetailView(User user)
		{
			InitializeComponent();
			ViewModel = new UserDetailViewModel(user);
			// Setting DialogResult on a ChildWindow closes it, so the view model closes this
			// dialog by raising CloseDialogRequested.
			ViewModel.CloseDialogRequested += OnCloseDialogRequested;
			DataContext = ViewModel;
		}

		public UserDetailView() : this(null)
		{}

		/// <summary>
		/// Handles closing dialog request and sets the new DialogResult.
		/// </summary>
		/// <param name="sender">The ViewModel object</param>
		/// <param name="e">Contains the dialog result.</param>
		private void OnCloseDialogRequested(object sender, CloseDialogRequestedEventArgs e)
		{
			DialogResult = e.DialogResult;
		}

		/// <summary>
		/// A password box's text cannot be bound, so each edit of the password and of its repeat
		/// is written to the view model.
		/// </summary>
		private void OnPasswordChanged(object sender, RoutedEventArgs e)
		{
			ViewModel.Password = pwdPassword.Password;
		}

		private void OnPasswordRetypeChanged(object sender, RoutedEventArgs e)
		{
			ViewModel.PasswordRetype = pwdPasswordRetype.Password;
		}
		#endregion

		private UserDetailViewModel ViewModel { get; set; }
	}
}
