// Stand-in for Unity's script attributes (AddComponentMenu, ContextMenu, RequireComponent, SerializeField).
using System;

namespace UnityEngine {
	public sealed class AddComponentMenu : Attribute {
		/// <summary>
		/// The menu name is dropped here; Unity uses it to list the script in the editor's Add
		/// Component menu.
		/// </summary>
		public AddComponentMenu(string menuName) {
		}
	}

	public sealed class ContextMenu : Attribute {
		public ContextMenu(string name) {
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public Type m_Type0;
		public Type m_Type1;

		public RequireComponent(Type requiredComponent) {
			m_Type0 = requiredComponent;
		}

		public RequireComponent(Type requiredComponent, Type requiredComponent2) {
			m_Type0 = requiredComponent;
			m_Type1 = requiredComponent2;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute {
	}
}
