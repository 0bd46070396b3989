using System;
using PlugInBase;

namespace TorvoTo
{
	/// <summary>
	/// Links a plug-in to the settings window that holds its user interface.
	/// </summary>
	public class PluginSettingsForm
	{
		#region Attributes
		private SettingsForm m_Form;
		private IPlugInBase m_PlugIn;
		private bool m_Displayed;
		#endregion Attributes

		#region Properties
		public SettingsForm Form
		{
			get { return m_Form; }
			set { m_Form = value; }
		}

		public IPlugInBase PlugIn
		{
			get { return m_PlugIn; }
			set { m_PlugIn = value; }
		}

		/// <summary>
		/// True once the plug-in's settings window has been opened.
		/// </summary>
		public bool Displayed
		{
			get { return m_Displayed; }
			set { m_Displayed = value; }
		}
		#endregion Properties
	}
}
