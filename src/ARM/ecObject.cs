/*
 * Abstract base that stores a name, readable and writable through Name, and forces subclasses to
 * implement ToString.
 */
using System;

namespace ARM
{
	public abstract class ecObject
	{
		private String name;
		public String Name
		{
			get { return this.name; }
			set { this.name = value; }
		}
		/// <summary>
		/// Redeclared abstract, so every concrete subclass must supply its own ToString override.
		/// </summary>
		public abstract override String ToString();
	}
}
