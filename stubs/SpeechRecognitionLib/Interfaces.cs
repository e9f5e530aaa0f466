// Stand-in for the type library SpeechRecognitionLib of the ActiveX text-to-speech control
// (CLSID 5cc68366-da48-4659-b138-62588e82b21e): the control's two interfaces, with the members
// that AxSpeechRecognition and its event sink use.
namespace SpeechRecognitionLib
{
	public interface _DSpeechRecognition
	{
		int Volume { get; set; }
		int Rate { get; set; }
		string LicenseKey { get; set; }
		void AboutBox();
		bool Speak(string strText);
		void InitControl();
		int GetVoiceCount();
		string GetVoiceName(int index);
		void SetSelectedVoice(int index);
		bool SpeakFromText(string strTextFile);
		bool SpeakFromWaveFile(string strWaveFile);
		void Pause();
		void Resume();
		bool SpeakToWave(string strText, string strWaveFile);
		bool SpeakFromTextToWave(string strTextFile, string strWaveFile);
		int GetOutputWaveFormatCount();
		string GetOutputWaveFormatName(int index);
		void SetSelectedOutputWaveFormat(int index);
		void Stop();
	}

	public interface _DSpeechRecognitionEvents
	{
		void SpeakComplete();
		void VoiceWordsStatus(int iWordPos, int iWordLen);
		void VoiceSentenceStatus(int iSentencePos, int iSentenceLen);
	}
}
