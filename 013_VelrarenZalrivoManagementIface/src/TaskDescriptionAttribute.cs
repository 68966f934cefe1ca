/*
 * Describes a task type. The constructor rejects missing required strings, parses the id, and
 * records the front end and the implementing type's location. An attribute constructor runs when
 * the attribute is read through reflection, so bad arguments throw there, not at compile time.
 */
using System;

namespace Velraren.Zalrivo.Management.Iface {
	/// <summary>
	/// Specifies general task description for Task assemblies.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public class TaskDescriptionAttribute : Attribute {
		public TaskDescriptionAttribute(string name, string longDescription, string family, string taskInfoId, string publisher, Type implementingType, string frontEndAssembly, string frontEndType, bool serverSide,
		                                bool isTargeted = false,
		                                string iconPath = "",
		                                bool isSystemTask = false,
		                                bool isStoppable = false) {

			if (string.IsNullOrEmpty(name)) {
				throw new ArgumentException();
			}

			if (string.IsNullOrEmpty(family)) {
				throw new ArgumentException();
			}

			if (string.IsNullOrEmpty(publisher)) {
				throw new ArgumentException();
			}

			// System tasks may leave out the front end assembly and type; every other task must
			// give both.
			if (!isSystemTask && string.IsNullOrEmpty(frontEndAssembly)) {
				throw new ArgumentException();
			}

			if (!isSystemTask && string.IsNullOrEmpty(frontEndType)) {
				throw new ArgumentException();
			}

			// Runs after the string checks. A null taskInfoId throws ArgumentNullException, and a
			// non-GUID string throws FormatException.
			Id = new Guid(taskInfoId);
			Name = name;
			FrontEndAssembly = frontEndAssembly;
			FrontEndType = frontEndType;
			IconPath = iconPath;
			IsTargeted = isTargeted;
			FamilyName = family;
			Publisher = publisher;

			// Without an implementing type, the defining names are empty and serverSide is
			// ignored, so ServerSide is false.
			if (implementingType != null) {
				// Only the simple type name is stored, without its namespace; the assembly's full
				// display name goes with it.
				DefiningType = implementingType.Name;
				DefiningAssembly = implementingType.Assembly.FullName;
				ServerSide = serverSide;
			}
			else {
				DefiningType = string.Empty;
				DefiningAssembly = string.Empty;
				ServerSide = false;
			}

			Description = longDescription;
			InternalSystem = isSystemTask;
			Stoppable = isStoppable;
		}

		public Guid Id { get; private set; }
		public string Name { get; private set; }
		public string FrontEndAssembly { get; private set; }
		public string FrontEndType { get; private set; }
		/// <summary>
		/// IconPath and Stoppable have public setters, unlike the rest, so they can still change
		/// after construction.
		/// </summary>
		public string IconPath { get; set; }
		public string FamilyName { get; private set; }
		public string Publisher { get; private set; }
		public string DefiningAssembly { get; private set; }
		public string DefiningType { get; private set; }
		public string Description { get; private set; }
		public bool ServerSide { get; private set; }
		public bool IsTargeted { get; private set; }
		public bool InternalSystem { get; private set; }
		public bool Stoppable { get; set; }
	}
}
