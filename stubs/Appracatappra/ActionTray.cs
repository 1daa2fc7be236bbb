// Stand-in of Appracatappra ActionComponents' ActionTray, written from the app's calls: a panel
// that holds its settings and opens or closes; its content shows only while open, and a user's
// drag of its tab (a tap on the device) opens or closes it; no drawing.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Widget;

namespace Appracatappra.ActionComponents.ActionTray
{
	public enum UIActionTrayType { Draggable }
	public enum UIActionTrayOrientation { Bottom }
	public enum UIActionTrayTabLocation { TopOrLeft }
	public enum UIActionTrayFrameType { EdgeOnly }
	public enum UIActionTrayTabType { IconAndTitle }

	public class UIActionTrayAppearance
	{
		public Color background;
		public Color border;
		public float titleSize;
		public int tabAlpha;
	}

	public class UIActionTray : RelativeLayout
	{
		public UIActionTray(Context context) : base(context) { Clickable = true; }

		public UIActionTrayType trayType;
		public UIActionTrayOrientation orientation;
		public UIActionTrayTabLocation tabLocation;
		public UIActionTrayFrameType frameType;
		public UIActionTrayTabType tabType;
		public int tabWidth;
		public string title;
		public UIActionTrayAppearance appearance = new UIActionTrayAppearance();
		public bool isOpen { get; private set; } = true;

		public void CloseTray(bool animated) { isOpen = false; }

		public override IEnumerable<Android.Views.View> ShownChildren() { return isOpen ? Children : Enumerable.Empty<Android.Views.View>(); }

		/// <summary>The user drags the tab: the tray opens, or closes when open.</summary>
		public override bool PerformClick()
		{
			isOpen = !isOpen;
			return true;
		}
	}
}

namespace Appracatappra.ActionComponents
{
	/// <summary>The library's resource ids, which the app's generated Resource class updates.</summary>
	public partial class Resource
	{
		public class String
		{
			public static int library_name;
		}
	}
}
