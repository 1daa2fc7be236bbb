// Stand-in of the FlyOutMenu sample's FlyOutContainer, written from the app's calls: a frame
// whose first child is the menu and second the content; opening shows the menu over the content.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace FlyOutMenu
{
	public class FlyOutContainer : FrameLayout
	{
		public FlyOutContainer(Context context) : base(context) { }

		public bool Opened { get; set; }

		/// <summary>The menu shows only while the container is open.</summary>
		public override IEnumerable<View> ShownChildren() { return Opened ? Children : Children.Skip(1); }

		/// <summary>The same with an animation on a device; here the change is immediate.</summary>
		public bool AnimatedOpened
		{
			get { return Opened; }
			set { Opened = value; }
		}
	}
}
