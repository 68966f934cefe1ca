namespace Velraren.Zalrivo.Management.Iface {
	/// <summary>
	/// This implementation of the IComputerIdentity contains the only
	/// property with qualified name of the computer (either DNS name
	/// or IP address).
	/// </summary>
	public class FullNameComputerIdentity : IComputerIdentity {
		/// <summary>
		/// Identity rests entirely on this name, and comparison is ordinal and case-sensitive.
		/// </summary>
		public FullNameComputerIdentity(string qualifiedName) {
			QualifiedName = qualifiedName;
		}

		public string QualifiedName { get; private set; }

		public string Name {
			get { return QualifiedName; }
		}

		public bool Equals(FullNameComputerIdentity other) {
			if (ReferenceEquals(null, other)) {
				return false;
			}
			if (ReferenceEquals(this, other)) {
				return true;
			}
			// Static object.Equals treats two null names as equal.
			return Equals(other.QualifiedName, QualifiedName);
		}

		public override bool Equals(object obj) {
			if (ReferenceEquals(null, obj)) {
				return false;
			}
			if (ReferenceEquals(this, obj)) {
				return true;
			}
			// An exact type match is required, so subclasses never equal this type.
			if (obj.GetType() != typeof (FullNameComputerIdentity)) {
				return false;
			}
			return Equals((FullNameComputerIdentity) obj);
		}

		public override int GetHashCode() {
			// A null name hashes to 0, consistent with Equals treating two null names as equal.
			return QualifiedName == null ? 0 : QualifiedName.GetHashCode();
		}

		public override string ToString() {
			return Name;
		}
	}
}
