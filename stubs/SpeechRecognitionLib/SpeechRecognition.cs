// Stand-in for the ActiveX text-to-speech control (CLSID 5cc68366-da48-4659-b138-62588e82b21e).
// There is no sound device here: speaking aloud is a walk over the text, one word a tick of a
// Windows Forms timer at Rate words per minute, raising the control's progress events. Speech
// to wave files goes through Debian's espeak-ng, and the audio work through sox.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace SpeechRecognitionLib
{
	public class SpeechRecognition : _DSpeechRecognition
	{
		internal _DSpeechRecognitionEvents Sink;
		readonly Timer timer = new Timer();
		readonly Queue<Action> steps = new Queue<Action>();
		// Each voice is its name and the language that selects it; null language is espeak-ng's default.
		readonly List<string[]> voices = new List<string[]>();
		string language;
		// What the control writes: name, sample rate, bits and channels, espeak-ng's own first.
		static readonly string[][] formats =
		{
			new[] { "22kHz 16 Bit Mono", "22050", "16", "1" },
			new[] { "8kHz 8 Bit Mono", "8000", "8", "1" },
			new[] { "16kHz 16 Bit Mono", "16000", "16", "1" },
			new[] { "44kHz 16 Bit Stereo", "44100", "16", "2" },
		};
		string[] format = formats[0];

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

		public void InitControl()
		{
			voices.Clear();
			string output;
			Run("espeak-ng", "--voices", null, out output);
			foreach (string line in output.Split('\n').Skip(1))
			{
				string[] columns = line.Split((char[]) null, StringSplitOptions.RemoveEmptyEntries);
				if (columns.Length > 3)
					voices.Add(new[] { columns[3], columns[1] });
			}
			language = null;
			format = formats[0];
		}

		public int GetVoiceCount()
		{
			return voices.Count;
		}

		public string GetVoiceName(int index)
		{
			return voices[index][0];
		}

		public void SetSelectedVoice(int index)
		{
			language = voices[index][1];
		}

		public bool SpeakToWave(string strText, string strWaveFile)
		{
			if (string.IsNullOrWhiteSpace(strText))
				return false;
			string temp = Path.GetTempFileName();
			try
			{
				string voice = language == null ? "" : " -v " + language;
				return Run("espeak-ng", $"--stdin -w \"{temp}\" -s {Rate} -a {Volume}{voice}", strText, out _) == 0
					&& Run("sox", $"\"{temp}\" -t wav -r {format[1]} -b {format[2]} -c {format[3]} \"{strWaveFile}\"", null, out _) == 0;
			}
			finally
			{
				File.Delete(temp);
			}
		}

		public bool SpeakFromTextToWave(string strTextFile, string strWaveFile)
		{
			return SpeakToWave(ReadText(strTextFile), strWaveFile);
		}

		public int GetOutputWaveFormatCount()
		{
			return formats.Length;
		}

		public string GetOutputWaveFormatName(int index)
		{
			return formats[index][0];
		}

		public void SetSelectedOutputWaveFormat(int index)
		{
			format = formats[index];
		}

		/// <summary>
		/// Plays the wave on sox's null device, the sound device's stand-in.
		/// </summary>
		public bool SpeakFromWaveFile(string strWaveFile)
		{
			if (Run("sox", $"\"{strWaveFile}\" -n", null, out _) != 0)
				return false;
			Stop();
			Begin();
			return true;
		}

		static int Run(string program, string arguments, string input, out string output)
		{
			var start = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
			using (Process process = Process.Start(start))
			{
				process.StandardInput.Write(input);
				process.StandardInput.Close();
				output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return process.ExitCode;
			}
		}
	}
}
