/*
 * Wraps one item with a display name and a selection flag for binding. Each setter raises
 * PropertyChanged with its own property name. The constructors write the fields directly, so
 * creating a mapping raises no notifications.
 */
using Velraren.Net.Console.Infrastructure.Common;

namespace Velraren.Net.Console.Common
{
	public class ObservableMapping<T> : ObservableObject
	{
		private T _item;

		public T Item
		{
			get { return _item; }
			set 
			{ 
				_item = value;
				RaisePropertyChanged("Item");
			}
		}

		private string _displayName;

		public string DisplayName
		{
			get { return _displayName; }
			set 
			{ 
				_displayName = value;
				RaisePropertyChanged("DisplayName");
			}
		}

		private bool _selected;

		public bool Selected
		{
			get { return _selected; }
			set 
			{ 
				_selected = value;
				RaisePropertyChanged("Selected");
			}
		}

		public ObservableMapping( T item, string displayName, bool selected )
		{
			_item = item;
			_selected = selected;
			_displayName = displayName;
		}

		/// <summary>
		/// Starts the mapping unselected.
		/// </summary>
		public ObservableMapping( T item, string displayName ) : this( item, displayName, false )
		{
		}
	}
}
