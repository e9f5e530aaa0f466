using System;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;
using SpeechRecognitionLib;

namespace AxSpeechRecognitionLib
{
    /// <summary>
    /// No class interface is generated, so COM sees this sink only through the
    /// _DSpeechRecognitionEvents interface it implements.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class AxSpeechRecognitionEventMulticaster : _DSpeechRecognitionEvents
    {
        private AxSpeechRecognition parent;

        public AxSpeechRecognitionEventMulticaster(AxSpeechRecognition parent)
        {
            this.parent = parent;
        }

        public virtual void SpeakComplete()
        {
            EventArgs e = new EventArgs();
            // The host control, not this sink, is passed as sender, so handlers see the control
            // they subscribed to.
            this.parent.RaiseOnSpeakComplete(this.parent, e);
        }

        public virtual void VoiceWordsStatus(int iWordPos, int iWordLen)
        {
            _DSpeechRecognitionEvents_VoiceWordsStatusEvent e = new _DSpeechRecognitionEvents_VoiceWordsStatusEvent(iWordPos, iWordLen);
            this.parent.RaiseOnVoiceWordsStatus(this.parent, e);
        }

        public virtual void VoiceSentenceStatus(int iSentencePos, int iSentenceLen)
        {
            _DSpeechRecognitionEvents_VoiceSentenceStatusEvent e = new _DSpeechRecognitionEvents_VoiceSentenceStatusEvent(iSentencePos, iSentenceLen);
            this.parent.RaiseOnVoiceSentenceStatus(this.parent, e);
        }
    }
}
