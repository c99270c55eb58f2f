/*
 * Declares three value kinds: none, a percentage or an absolute amount.
 */
using System.Windows.Forms.VisualStyles;

namespace PubPosFileUpdate
{
	public enum ValueTextType { None, Percent, Absolute }
}
