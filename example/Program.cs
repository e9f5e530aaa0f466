// The library's example: hosts AxSpeechRecognition on the stand-in control, prints its events
// and speaks the text given as its first argument; a second argument, a wave file, is written too.
using System;
using System.Windows.Forms;
using AxSpeechRecognitionLib;
using SpeechRecognitionLib;

static class Program
{
	[STAThread]
	static void Main(string[] args)
	{
		string text = args[0];
		var speech = new AxSpeechRecognition();
		ActiveXHost.Attach(speech, new SpeechRecognition(), new AxSpeechRecognitionEventMulticaster(speech));
		speech.InitControl();
		Console.WriteLine("Voices: " + speech.GetVoiceCount());
		if (args.Length > 1)
			Console.WriteLine("SpeakToWave: " + speech.SpeakToWave(text, args[1]));
		speech.VoiceSentenceStatus += (sender, e) => Console.WriteLine($"Sentence {e.iSentencePos} {e.iSentenceLen}");
		speech.VoiceWordsStatus += (sender, e) => Console.WriteLine($"Word {e.iWordPos} {e.iWordLen}: {text.Substring(e.iWordPos, e.iWordLen)}");
		speech.SpeakComplete += (sender, e) =>
		{
			Console.WriteLine("SpeakComplete");
			Application.Exit();
		};
		if (speech.Speak(text))
			Application.Run();
	}
}
