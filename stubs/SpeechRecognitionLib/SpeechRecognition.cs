// Stand-in for the ActiveX text-to-speech control (CLSID 5cc68366-da48-4659-b138-62588e82b21e).
// There is no sound device here: speaking aloud is a walk over the text, one word a tick of a
// Windows Forms timer at Rate words per minute, raising the control's progress events.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace SpeechRecognitionLib
{
	public class SpeechRecognition : _DSpeechRecognition
	{
		internal _DSpeechRecognitionEvents Sink;
		readonly Timer timer = new Timer();
		readonly Queue<Action> steps = new Queue<Action>();

		public SpeechRecognition()
		{
			timer.Tick += delegate
			{
				steps.Dequeue()();
				if (steps.Count == 0)
					timer.Stop();
			};
		}

		public int Volume { get; set; } = 100;
		public int Rate { get; set; } = 175;
		public string LicenseKey { get; set; }

		public void AboutBox()
		{
			MessageBox.Show("SpeechRecognition: a stand-in for the text-to-speech ActiveX control.", "About SpeechRecognition");
		}

		public bool Speak(string strText)
		{
			if (string.IsNullOrWhiteSpace(strText))
				return false;
			Stop();
			MatchCollection sentences = Regex.Matches(strText, @"\S[^.!?]*[.!?]?");
			int next = 0;
			foreach (Match word in Regex.Matches(strText, @"[\p{L}\p{N}']+"))
			{
				Match sentence = null;
				while (next < sentences.Count && sentences[next].Index <= word.Index)
					sentence = sentences[next++];
				steps.Enqueue(() =>
				{
					if (sentence != null)
						Sink?.VoiceSentenceStatus(sentence.Index, sentence.Length);
					Sink?.VoiceWordsStatus(word.Index, word.Length);
				});
			}
			Begin();
			return true;
		}

		public bool SpeakFromText(string strTextFile)
		{
			return Speak(ReadText(strTextFile));
		}

		public void Pause()
		{
			timer.Stop();
		}

		public void Resume()
		{
			if (steps.Count > 0)
				timer.Start();
		}

		public void Stop()
		{
			timer.Stop();
			steps.Clear();
		}

		void Begin()
		{
			steps.Enqueue(() => Sink?.SpeakComplete());
			timer.Interval = Math.Max(1, 60000 / Math.Max(1, Rate));
			timer.Start();
		}

		static string ReadText(string file)
		{
			try
			{
				return File.ReadAllText(file);
			}
			catch (Exception)
			{
				return null;
			}
		}

		public void InitControl() { throw new NotImplementedException(); }
		public int GetVoiceCount() { throw new NotImplementedException(); }
		public string GetVoiceName(int index) { throw new NotImplementedException(); }
		public void SetSelectedVoice(int index) { throw new NotImplementedException(); }
		public bool SpeakFromWaveFile(string strWaveFile) { throw new NotImplementedException(); }
		public bool SpeakToWave(string strText, string strWaveFile) { throw new NotImplementedException(); }
		public bool SpeakFromTextToWave(string strTextFile, string strWaveFile) { throw new NotImplementedException(); }
		public int GetOutputWaveFormatCount() { throw new NotImplementedException(); }
		public string GetOutputWaveFormatName(int index) { throw new NotImplementedException(); }
		public void SetSelectedOutputWaveFormat(int index) { throw new NotImplementedException(); }
	}
}
