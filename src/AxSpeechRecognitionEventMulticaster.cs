/*
 * Receives the speech component's COM event callbacks and forwards each to the owning
 * AxSpeechRecognition control, which raises the matching .NET event with itself as sender.
 */
using System;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;
using SpeechRecognitionLib;

namespace AxSpeechRecognitionLib
{
    /// <summary>
    /// With no class interface generated, COM sees this object only through the implemented event
    /// interface.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class AxSpeechRecognitionEventMulticaster : _DSpeechRecognitionEvents
    {
        /// <summary>
        /// Set once by the constructor; every callback reports through it.
        /// </summary>
        private AxSpeechRecognition parent;

        public AxSpeechRecognitionEventMulticaster(AxSpeechRecognition parent)
        {
            this.parent = parent;
        }

        public virtual void SpeakComplete()
        {
            this.parent.RaiseOnSpeakComplete(this.parent, new EventArgs());
        }

        public virtual void VoiceWordsStatus(int iWordPos, int iWordLen)
        {
            // Word position and length pass through unchanged inside the event-args object.
            this.parent.RaiseOnVoiceWordsStatus(this.parent, new _DSpeechRecognitionEvents_VoiceWordsStatusEvent(iWordPos, iWordLen));
        }

        public virtual void VoiceSentenceStatus(int iSentencePos, int iSentenceLen)
        {
            this.parent.RaiseOnVoiceSentenceStatus(this.parent, new _DSpeechRecognitionEvents_VoiceSentenceStatusEvent(iSentencePos, iSentenceLen));
        }
    }
}
