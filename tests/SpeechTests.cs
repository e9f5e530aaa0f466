/*
 * Exercises the speech control through its AxSpeechRecognition wrapper. Each test gets a fresh
 * instance whose constructor attaches the control and records every sentence, word and completion
 * event as a string in events. Events arrive through the message loop, so tests start speech, run
 * Pump until Completed or a timeout, and then compare the whole recorded sequence. Wave tests read
 * the file written by SpeakToWave and inspect its header or samples. Test parallelization is
 * disabled for the assembly.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AxSpeechRecognitionLib;
using SpeechRecognitionLib;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SpeechTests
{
	const string Text = "Hello world. How are you?";
	readonly AxSpeechRecognition speech = new AxSpeechRecognition();
	readonly List<string> events = new List<string>();

	public SpeechTests()
	{
		// Attach must run before any property or method call, since an unattached wrapper throws
		// InvalidActiveXStateException.
		ActiveXHost.Attach(speech, new SpeechRecognition(), new AxSpeechRecognitionEventMulticaster(speech));
		// A high rate keeps the event-driven tests short; the wave tests set their own rate first.
		speech.Rate = 3000;
		speech.VoiceSentenceStatus += (s, e) => Record(s, $"sentence {e.iSentencePos},{e.iSentenceLen}");
		speech.VoiceWordsStatus += (s, e) => Record(s, $"word {e.iWordPos},{e.iWordLen}");
		speech.SpeakComplete += (s, e) => Record(s, "complete");
	}

	void Record(object sender, string e)
	{
		// Every handler must report the wrapper itself as sender, so a wrong sender fails the test
		// from inside the event.
		Assert.Same(speech, sender);
		events.Add(e);
	}

	/// <summary>
	/// Runs the Windows Forms message loop so queued control events are delivered, returning once
	/// until is true or the limit passes; it never fails on timeout, leaving missing events to the
	/// caller's assertions.
	/// </summary>
	static void Pump(Func<bool> until, int milliseconds = 5000)
	{
		var clock = Stopwatch.StartNew();
		while (!until() && clock.ElapsedMilliseconds < milliseconds)
		{
			Application.DoEvents();
			Thread.Sleep(1);
		}
	}

	bool Completed()
	{
		return events.Contains("complete");
	}

	[Fact]
	public void SpeakRaisesSentenceAndWordProgressThenSpeakComplete()
	{
		// Whitespace-only text is refused and must raise no events, since events is compared in
		// full below.
		Assert.False(speech.Speak(" "));
		Assert.True(speech.Speak(Text));
		Pump(Completed);
		// Positions are character offsets into Text: "Hello world." starts at 0 with length 12 and
		// "How are you?" at 13; words exclude punctuation, so "world" is 6,5.
		Assert.Equal(new[] { "sentence 0,12", "word 0,5", "word 6,5", "sentence 13,12", "word 13,3", "word 17,3", "word 21,3", "complete" }, events);
	}

	[Fact]
	public void SpeakFromTextSpeaksTheFile()
	{
		string file = Path.GetTempFileName();
		File.WriteAllText(file, "It's 3 o'clock!");
		Assert.True(speech.SpeakFromText(file));
		Pump(Completed);
		// "It's" is one word of length 4, the digit 3 is 5,1 and "o'clock" is 7,7; the closing "!"
		// counts only in the sentence length of 15.
		Assert.Equal(new[] { "sentence 0,15", "word 0,4", "word 5,1", "word 7,7", "complete" }, events);
		Assert.False(speech.SpeakFromText(file + ".missing"));
	}

	void SpeakAndInterruptThenHold(Action interrupt)
	{
		speech.Speak(Text);
		// Waits for the first sentence and word events so the interrupt lands mid-speech.
		Pump(() => events.Count >= 2);
		interrupt();
		// After the interrupt, 300 ms of pumping must add no events.
		int held = events.Count;
		Pump(() => false, 300);
		Assert.Equal(held, events.Count);
	}

	[Fact]
	public void PauseHoldsTheWordsUntilResume()
	{
		SpeakAndInterruptThenHold(speech.Pause);
		speech.Resume();
		Pump(Completed);
		// Eight is the full sequence from the first Speak test, so pausing loses no events.
		Assert.Equal(8, events.Count);
	}

	[Fact]
	public void StopEndsTheSpeechWithoutSpeakComplete()
	{
		SpeakAndInterruptThenHold(speech.Stop);
		Assert.False(Completed());
	}

	[Fact]
	public void LicenseKeyIsKeptAsSet()
	{
		speech.LicenseKey = "key";
		Assert.Equal("key", speech.LicenseKey);
	}

	[Fact]
	public void AboutBoxNamesTheControlAndClosesWithItsButton()
	{
		string caption = null;
		var timer = new System.Windows.Forms.Timer { Interval = 200 };
		timer.Tick += delegate
		{
			// ShowAboutBox is modal and blocks, so this timer runs inside its message loop,
			// records the form's caption and clicks its first button to let the call return.
			Form about = Application.OpenForms.Cast<Form>().FirstOrDefault();
			if (about == null)
				return;
			timer.Stop();
			caption = about.Text;
			about.Controls.OfType<Button>().First().PerformClick();
		};
		timer.Start();
		speech.ShowAboutBox();
		Assert.Equal("About SpeechRecognition", caption);
	}

	byte[] Wave()
	{
		string file = Path.GetTempFileName();
		Assert.True(speech.SpeakToWave(Text, file));
		return File.ReadAllBytes(file);
	}

	static int Peak(byte[] wave)
	{
		int peak = 0;
		// Skips the canonical 44-byte WAV header and reads 16-bit little-endian samples, keeping
		// the largest absolute value across all channels.
		for (int i = 44; i + 1 < wave.Length; i += 2)
			peak = Math.Max(peak, Math.Abs((int) BitConverter.ToInt16(wave, i)));
		return peak;
	}

	[Fact]
	public void InitControlLoadsTheVoicesAndTheSelectedVoiceSpeaksTheWave()
	{
		speech.Rate = 175;
		// No voices are listed until InitControl runs.
		Assert.Equal(0, speech.GetVoiceCount());
		speech.InitControl();
		var names = Enumerable.Range(0, speech.GetVoiceCount()).Select(speech.GetVoiceName).ToList();
		Assert.Contains("English_(America)", names);
		byte[] standard = Wave();
		// Another voice must change the output, and a second InitControl must restore the default
		// voice so the wave matches again.
		speech.SetSelectedVoice(names.IndexOf("German"));
		Assert.NotEqual(standard, Wave());
		speech.InitControl();
		Assert.Equal(standard, Wave());
	}

	[Fact]
	public void SpeakToWaveWritesTheSelectedOutputFormat()
	{
		speech.InitControl();
		Assert.Equal(4, speech.GetOutputWaveFormatCount());
		Assert.Equal("44kHz 16 Bit Stereo", speech.GetOutputWaveFormatName(3));
		speech.SetSelectedOutputWaveFormat(3);
		byte[] wave = Wave();
		// Reads the channel count, sample rate and bits per sample from their standard WAV header
		// offsets 22, 24 and 34.
		Assert.Equal(new[] { 2, 44100, 16 }, new[] { BitConverter.ToInt16(wave, 22), BitConverter.ToInt32(wave, 24), BitConverter.ToInt16(wave, 34) });
		Assert.False(speech.SpeakToWave(Text, "/nonexistent/folder/out.wav"));
		Assert.False(speech.SpeakToWave(" ", Path.GetTempFileName()));
	}

	[Fact]
	public void VolumeAndRateChangeTheWave()
	{
		speech.Rate = 100;
		byte[] slow = Wave();
		speech.Rate = 300;
		// A faster rate gives fewer samples, so a shorter file.
		Assert.True(Wave().Length < slow.Length);
		speech.Volume = 20;
		// Volume 20 must bring the peak under half that of the earlier wave made at default
		// volume.
		Assert.True(Peak(Wave()) < Peak(slow) / 2);
	}

	[Fact]
	public void SpeakFromTextToWaveWritesTheFilesSpeech()
	{
		speech.Rate = 175;
		string text = Path.GetTempFileName(), wave = Path.GetTempFileName();
		File.WriteAllText(text, Text);
		Assert.True(speech.SpeakFromTextToWave(text, wave));
		// Speaking a file must give the same bytes as SpeakToWave with the same text and rate.
		Assert.Equal(Wave(), File.ReadAllBytes(wave));
		Assert.False(speech.SpeakFromTextToWave(text + ".missing", wave));
	}

	[Fact]
	public void SpeakFromWaveFilePlaysAWaveThenSpeakComplete()
	{
		string wave = Path.GetTempFileName();
		File.WriteAllBytes(wave, Wave());
		Assert.True(speech.SpeakFromWaveFile(wave));
		Pump(Completed);
		// Playing a wave raises no sentence or word events, only completion.
		Assert.Equal(new[] { "complete" }, events);
		string text = Path.GetTempFileName() + ".txt";
		File.WriteAllText(text, Text);
		// A text file is refused as a wave.
		Assert.False(speech.SpeakFromWaveFile(text));
	}
}
