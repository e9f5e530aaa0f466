/*
 * Checks that a wrapper never attached to a control refuses both method calls and property sets
 * with InvalidActiveXStateException.
 */
using System.Windows.Forms;
using AxSpeechRecognitionLib;
using Xunit;

public class WrapperTests
{
	[Fact]
	public void CallsBeforeTheControlExistsAreRefused()
	{
		var wrapper = new AxSpeechRecognition();
		Assert.Throws<AxHost.InvalidActiveXStateException>(() => wrapper.Speak("Hello"));
		Assert.Throws<AxHost.InvalidActiveXStateException>(() => wrapper.Volume = 50);
	}
}
