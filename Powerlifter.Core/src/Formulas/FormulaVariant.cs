/*
 * An immutable pairing of an identifier with a display name for one variant of a formula. ToString
 * shows the name, and the internal constructor means only this assembly creates instances.
 */
namespace Powerlifter.Formulas
{
	public sealed class FormulaVariant
	{
		#region Fields
		private string m_ID;

		string m_Name;
		#endregion

		#region Properties
		public string ID
		{
			get { return m_ID; }
		}


		public string Name
		{
			get { return m_Name; }
		}
		#endregion

		#region Construction
		internal FormulaVariant(string id, string name)
		{
			m_ID = id;
			m_Name = name;
		}
		#endregion

		#region Methods
		public override string ToString()
		{
			return m_Name;
		}
		#endregion
	}
}
