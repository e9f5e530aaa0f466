// Stand-in for the COM activation that AxHost does on Windows and Mono's AxHost lacks: it gives
// the host a stand-in control as its instance, runs the host's own AttachInterfaces, and connects
// the event sink to the control's events, as CreateSink does through a connection point.
using System.Reflection;
using System.Windows.Forms;

namespace SpeechRecognitionLib
{
	public static class ActiveXHost
	{
		public static void Attach(AxHost host, SpeechRecognition control, _DSpeechRecognitionEvents sink)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
			typeof(AxHost).GetField("instance", flags).SetValue(host, control);
			typeof(AxHost).GetMethod("AttachInterfaces", flags).Invoke(host, null);
			control.Sink = sink;
		}
	}
}
