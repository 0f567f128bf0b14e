// Stand-in for Microsoft.WindowsCE.Forms.InputPanel, the pocket device's soft keyboard (SIP), which
// exists only on Windows CE. It keeps Enabled and raises EnabledChanged when Enabled changes.
using System;

namespace Microsoft.WindowsCE.Forms
{
	public class InputPanel
	{
		private bool enabled;

		public event EventHandler EnabledChanged;

		public bool Enabled
		{
			get { return enabled; }
			set
			{
				if(enabled==value) return;
				enabled=value;
				if(EnabledChanged!=null) EnabledChanged(this,EventArgs.Empty);
			}
		}
	}
}
