/*
 * Wraps an ActiveX speech control so it can be hosted on a Windows Forms form. AxHost creates the
 * control, and AttachInterfaces casts it to the _DSpeechRecognition interface stored in ocx. Every
 * property and method below forwards to ocx, and each throws InvalidActiveXStateException while
 * ocx is still null. CreateSink connects an AxSpeechRecognitionEventMulticaster to the control's
 * _DSpeechRecognitionEvents connection point, and DetachSink disconnects it through the stored
 * cookie. The three public events keep their subscribers in private delegate fields, and the
 * internal Raise methods invoke them.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;
namespace AxSpeechRecognitionLib
{
	/// <summary>
	/// Handler signatures for the two status events; each receives one of the argument classes
	/// below instead of an EventArgs subclass.
	/// </summary>
	public delegate void _DSpeechRecognitionEvents_VoiceWordsStatusEventHandler(object sender, _DSpeechRecognitionEvents_VoiceWordsStatusEvent e);
	public delegate void _DSpeechRecognitionEvents_VoiceSentenceStatusEventHandler(object sender, _DSpeechRecognitionEvents_VoiceSentenceStatusEvent e);
	
	/// <summary>
	/// Event data for VoiceWordsStatus: a position and a length, passed as given to the constructor
	/// and exposed as public mutable fields.
	/// </summary>
	public class _DSpeechRecognitionEvents_VoiceWordsStatusEvent
	{
		public int iWordPos;
		public int iWordLen;
		
		public _DSpeechRecognitionEvents_VoiceWordsStatusEvent(int iWordPos, int iWordLen)
		{
			this.iWordPos = iWordPos;
			this.iWordLen = iWordLen;
		}
	}
	
	/// <summary>
	/// Event data for VoiceSentenceStatus, shaped like the word-status class: a position and a
	/// length copied from the constructor.
	/// </summary>
	public class _DSpeechRecognitionEvents_VoiceSentenceStatusEvent
	{
		public int iSentencePos;
		public int iSentenceLen;
		
		public _DSpeechRecognitionEvents_VoiceSentenceStatusEvent(int iSentencePos, int iSentenceLen)
		{
			this.iSentencePos = iSentencePos;
			this.iSentenceLen = iSentenceLen;
		}
	}
	
	/// <summary>
	/// DefaultEvent makes the designer wire SpeakComplete on double-click. The CLSID here matches
	/// the string passed to the base constructor, which tells AxHost which COM class to create.
	/// </summary>
	[DefaultEvent("SpeakComplete")]
	[AxHost.ClsidAttribute("{5cc68366-da48-4659-b138-62588e82b21e}")]
	[DesignTimeVisible(true)]
	public class AxSpeechRecognition : AxHost
	{
		
		/// <summary>
		/// Stays null until AttachInterfaces casts the hosted control; every member checks it
		/// first, so calls made before the control exists, or after a failed cast, throw instead of
		/// dereferencing null.
		/// </summary>
		private	SpeechRecognitionLib._DSpeechRecognition	ocx;

        /// <summary>
        /// The sink object and the connection cookie are created together in CreateSink; DetachSink
        /// needs the cookie to break the connection.
        /// </summary>
        AxSpeechRecognitionEventMulticaster eventMulticaster;
        AxHost.ConnectionPointCookie cookie;

        /// <summary>
        /// Backing delegates for the three events; each is null while it has no subscribers.
        /// </summary>
        EventHandler onspeakcompleteEvent;
        _DSpeechRecognitionEvents_VoiceWordsStatusEventHandler onvoicewordsstatusEvent;
        _DSpeechRecognitionEvents_VoiceSentenceStatusEventHandler onvoicesentencestatusEvent;
		

		public AxSpeechRecognition() : 
				base("5cc68366-da48-4659-b138-62588e82b21e")
		{
			// Hooks AxHost's about-box request to AboutBox, which forwards to the control and
			// throws if it is not yet created.
			SetAboutBoxDelegate(new AxHost.AboutBoxDelegate(AboutBox));
		}
		
		
		/// <summary>
		/// DispId ties the property to the control's dispatch member. Hidden keeps the designer
		/// from writing the value into generated code, so it must be set at run time once the
		/// control exists.
		/// </summary>
		[DispId(16), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int Volume
		{
			get
			{
				if (ocx == null)
				{
					// The name and the invoke kind identify which member was used too early.
					throw new AxHost.InvalidActiveXStateException("Volume", ActiveXInvokeKind.PropertyGet);
				}				
				return ocx.Volume;
			}
			set
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("Volume", ActiveXInvokeKind.PropertySet);
				}				
				ocx.Volume = value;
			}
		}
		
		[DispId(17), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int Rate
		{
			get
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("Rate", ActiveXInvokeKind.PropertyGet);
				}				
				return ocx.Rate;
			}
			set
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("Rate", ActiveXInvokeKind.PropertySet);
				}				
				ocx.Rate = value;
			}
		}
		
		[DispId(18), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string LicenseKey
		{
			get
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("LicenseKey", ActiveXInvokeKind.PropertyGet);
				}				
				return ocx.LicenseKey;
			}
			set
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("LicenseKey", ActiveXInvokeKind.PropertySet);
				}				
				ocx.LicenseKey = value;
			}
		}
		
		public event EventHandler SpeakComplete
		{
			// Combine with a null field yields the new handler alone; Remove of the last handler
			// leaves null, which the Raise methods test for.
			add {onspeakcompleteEvent = (EventHandler)System.Delegate.Combine(onspeakcompleteEvent, value);}
			remove {onspeakcompleteEvent = (EventHandler)System.Delegate.Remove(onspeakcompleteEvent, value);}
		}

		public event _DSpeechRecognitionEvents_VoiceWordsStatusEventHandler VoiceWordsStatus
		{
			add {onvoicewordsstatusEvent = (_DSpeechRecognitionEvents_VoiceWordsStatusEventHandler)System.Delegate.Combine(onvoicewordsstatusEvent, value);}
			remove {onvoicewordsstatusEvent = (_DSpeechRecognitionEvents_VoiceWordsStatusEventHandler)System.Delegate.Remove(onvoicewordsstatusEvent, value);}
		}

		public event _DSpeechRecognitionEvents_VoiceSentenceStatusEventHandler VoiceSentenceStatus
		{
			add {onvoicesentencestatusEvent = (_DSpeechRecognitionEvents_VoiceSentenceStatusEventHandler)System.Delegate.Combine(onvoicesentencestatusEvent, value);}
			remove {onvoicesentencestatusEvent = (_DSpeechRecognitionEvents_VoiceSentenceStatusEventHandler)System.Delegate.Remove(onvoicesentencestatusEvent, value);}
		}

		public virtual void  AboutBox()
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("AboutBox", ActiveXInvokeKind.MethodInvoke);
			}			
			ocx.AboutBox();
		}
		
		/// <summary>
		/// Returns the control's boolean result unchanged; this wrapper adds no checks on strText.
		/// </summary>
		public virtual bool  Speak(string strText)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("Speak", ActiveXInvokeKind.MethodInvoke);
			}			
			return ocx.Speak(strText);
		}
		
		public virtual void  InitControl()
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("InitControl", ActiveXInvokeKind.MethodInvoke);
			}			
			ocx.InitControl();
		}
		
		public virtual int  GetVoiceCount()
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("GetVoiceCount", ActiveXInvokeKind.MethodInvoke);
			}			
			return ocx.GetVoiceCount();
		}
		
		/// <summary>
		/// The index goes to the control without any range check in this wrapper.
		/// </summary>
		public virtual string  GetVoiceName(int index)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("GetVoiceName", ActiveXInvokeKind.MethodInvoke);
			}			
			return ocx.GetVoiceName(index);
		}
		
		public virtual void  SetSelectedVoice(int index)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("SetSelectedVoice", ActiveXInvokeKind.MethodInvoke);
			}			
			ocx.SetSelectedVoice(index);
		}
		
		public virtual bool  SpeakFromText(string strTextFile)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("SpeakFromText", ActiveXInvokeKind.MethodInvoke);
			}			
			return ocx.SpeakFromText(strTextFile);
		}
		
		public virtual bool  SpeakFromWaveFile(string strWaveFile)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("SpeakFromWaveFile", ActiveXInvokeKind.MethodInvoke);
			}			
			return ocx.SpeakFromWaveFile(strWaveFile);
		}
		
		public virtual void  Pause()
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("Pause", ActiveXInvokeKind.MethodInvoke);
			}			
			ocx.Pause();
		}
		
		public virtual void  Resume()
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("Resume", ActiveXInvokeKind.MethodInvoke);
			}			
			ocx.Resume();
		}
		
		/// <summary>
		/// Takes the text to speak and a wave file path, both forwarded unchanged, and returns the
		/// control's result.
		/// </summary>
		public virtual bool  SpeakToWave(string strText, string strWaveFile)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("SpeakToWave", ActiveXInvokeKind.MethodInvoke);
			}			
			return ocx.SpeakToWave(strText, strWaveFile);
		}
		
		public virtual bool  SpeakFromTextToWave(string strTextFile, string strWaveFile)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("SpeakFromTextToWave", ActiveXInvokeKind.MethodInvoke);
			}			
			return ocx.SpeakFromTextToWave(strTextFile, strWaveFile);
		}
		
		public virtual int  GetOutputWaveFormatCount()
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("GetOutputWaveFormatCount", ActiveXInvokeKind.MethodInvoke);
			}			
			return ocx.GetOutputWaveFormatCount();
		}
		
		public virtual string  GetOutputWaveFormatName(int index)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("GetOutputWaveFormatName", ActiveXInvokeKind.MethodInvoke);
			}			
			return ocx.GetOutputWaveFormatName(index);
		}
		
		public virtual void  SetSelectedOutputWaveFormat(int index)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("SetSelectedOutputWaveFormat", ActiveXInvokeKind.MethodInvoke);
			}			
			ocx.SetSelectedOutputWaveFormat(index);
		}
		
		public virtual void  Stop()
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("Stop", ActiveXInvokeKind.MethodInvoke);
			}			
			ocx.Stop();
		}
		
		/// <summary>
		/// AxHost calls this to attach the event sink. Any exception is swallowed, so a failure
		/// only means the events never fire.
		/// </summary>
		protected override void  CreateSink()
		{
			try
			{
				eventMulticaster = new AxSpeechRecognitionEventMulticaster(this);
				// Registers the multicaster against the events interface of ocx; the returned
				// cookie is kept so the connection can later be undone.
				cookie = new AxHost.ConnectionPointCookie(ocx, eventMulticaster, typeof(SpeechRecognitionLib._DSpeechRecognitionEvents));
			}
			catch (System.Exception)
			{				
			}
		}
		
		/// <summary>
		/// Any exception from Disconnect is caught and ignored, including when CreateSink failed
		/// and left cookie null.
		/// </summary>
		protected override void  DetachSink()
		{
			try
			{
				cookie.Disconnect();
			}
			catch (System.Exception)
			{				
			}
		}
		
		/// <summary>
		/// If GetOcx or the cast throws, the exception is dropped and ocx stays null, so later
		/// calls raise InvalidActiveXStateException.
		/// </summary>
		protected override void  AttachInterfaces()
		{
			try
			{
				ocx = (SpeechRecognitionLib._DSpeechRecognition) GetOcx();	
			}
			catch (System.Exception)
			{				
			}
		}

		/// <summary>
		/// Internal, so only code in this assembly can raise the event. With no subscribers the
		/// call does nothing.
		/// </summary>
		internal void RaiseOnSpeakComplete(object sender, System.EventArgs e)
		{
			if (onspeakcompleteEvent != null)
				onspeakcompleteEvent(sender, e);
		}
		/// <summary>
		/// Passes the caller's sender and word-status object straight to the subscribers.
		/// </summary>
		internal void RaiseOnVoiceWordsStatus(object sender,
		                      _DSpeechRecognitionEvents_VoiceWordsStatusEvent e)
		{
			if (onvoicewordsstatusEvent != null)
				onvoicewordsstatusEvent(sender, e);
		}

		/// <summary>
		/// Same pattern for sentence status; the argument object reaches every subscriber as it was
		/// given.
		/// </summary>
		internal void RaiseOnVoiceSentenceStatus(object sender,
		                      _DSpeechRecognitionEvents_VoiceSentenceStatusEvent e)
		{
			if (onvoicesentencestatusEvent != null)
				onvoicesentencestatusEvent(sender, e);
		}

	}
}
