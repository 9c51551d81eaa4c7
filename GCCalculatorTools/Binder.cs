/*
 * Keeps one property on each of two objects in step by reflection, using events named after each
 * property plus "Changed". Bind builds a Binder, hooks both change events, and, when the source is
 * a Control, its Leave event. It then copies the destination value to the source once.
 */
using System;
using System.Reflection;
using System.Drawing.Drawing2D;
using System.Data;
using System.Windows.Forms;
using System.Threading;

namespace GC_Calculator_Tools
{
	public class Binder
	{
		private object source, destination;
		private string sourceProperties, destinationProperties;
		private PropertyInfo sourcePropertyInfo, destinationPropertyInfo;

		public Binder(object src, string srcProp, object dest, string destProp)
		{
			this.source = src;
			this.sourceProperties = srcProp;
			this.destination = dest;
			this.destinationProperties = destProp;

			// GetProperty gives null when no public property has that name.
			sourcePropertyInfo = src.GetType().GetProperty(srcProp);
			destinationPropertyInfo = dest.GetType().GetProperty(destProp);
		}

		public static void Bind(object obj1, string prop1, object obj2, string prop2)
		{
			string eventName1 = prop1 + "Changed";
			string eventName2 = prop2 + "Changed";

			EventInfo eventInfo1 = obj1.GetType().GetEvent(eventName1);
			EventInfo  eventInfo2 = obj2.GetType().GetEvent(eventName2);

			Binder binder = new Binder(obj1,prop1,obj2,prop2);

			if (obj1 is Control)
			{
				((Control)obj1).Leave += new EventHandler(binder.OnLeave);
			}

			eventInfo1.AddEventHandler(obj1,new EventHandler(binder.SourceChanged));
			eventInfo2.AddEventHandler(obj2, new EventHandler(binder.DestinationChanged));

			// The first copy runs from destination to source, so at bind time the destination's
			// value wins.
			binder.DestinationChanged(binder,EventArgs.Empty);
		}

		private void OnLeave(object sender, EventArgs e)
		{
			object value = sourcePropertyInfo.GetValue(source, null);

			destinationPropertyInfo.SetValue(destination ,value ,null );
		}

		private void SourceChanged(object sender, EventArgs e)
		{
			// While the source control has focus its edits are not pushed; OnLeave copies the
			// final value when focus leaves.
			if(source is Control && ((Control)source).Focused)
			{
				return;
			}

			object value = sourcePropertyInfo.GetValue(source, null);

			try
			{
				destinationPropertyInfo.SetValue(destination ,value ,null );
			}
			catch (TargetInvocationException)
			{
				Thread.Sleep(100);
				destinationPropertyInfo.SetValue(destination ,value ,null );
			}
		}

		private void DestinationChanged(object sender, EventArgs e)
		{
			object value = destinationPropertyInfo.GetValue(destination, null);

			sourcePropertyInfo.SetValue(source, value ,null );
		}

	}
}
