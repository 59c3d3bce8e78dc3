/*
 * Wraps native mail and TNEF parsers in disposable managed classes, holds a plain vCard-style
 * record, and adds runtime helpers for module teardown. AuxMailParser and AuxTnefParser2 each own
 * one native parser pointer that the constructor creates and Dispose frees and nulls, so a
 * repeated Dispose does nothing. Message input reaches the native parser either as the bytes of a
 * file or as the UTF-8 bytes of a string. Results come back through properties that copy native
 * strings and numbers into managed values. ModuleUninitializer keeps a locked stack of handlers
 * that run when the application domain unloads or the process exits.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using Microsoft.VisualC;
using System.Collections;
using System.Threading;
using System.Security.Permissions;
using System.Security;

namespace TORVINIA.MailCarrier.AuxNet
{
    /// <summary>
    /// The parse methods and properties dereference _pParser without a null check, so they are
    /// meant to be used between construction and Dispose.
    /// </summary>
    public class AuxMailParser : IDisposable
    {
        /// <summary>
        /// Each value is cast to int and passed unchanged to the native Parse; ATTACH_FILENAME is
        /// zero.
        /// </summary>
        public enum AttachFlag
        {
            ATTACH_FILENAME = 0x0,
            CREATE_FOLDER = 0x1,
            ATTACH_NAMEMANGLING = 0x2
        }

        /// <summary>
        /// Passes noSave as false, so attachments are written to attachFolder.
        /// </summary>
        public bool ParseAll(string msgPath, string attachFolder, string prefix, AttachFlag attachFlag)
        {
            return ParseAll(msgPath, attachFolder, prefix, attachFlag, false);
        }

        public bool ParseAllEx(string msgData, string attachFolder, string prefix, AttachFlag attachFlag)
        {
            return ParseAllEx(msgData, attachFolder, prefix, attachFlag, false);
        }

        /// <summary>
        /// Parses the message file. With noSave no attachment is written. False when the file
        /// cannot be read or an attachment cannot be saved.
        /// </summary>
        public unsafe bool ParseAll(string msgPath, string attachFolder, string prefix, AttachFlag attachFlag, bool noSave)
        {
            byte[] data;
            // Only these three exception types become false; any other exception from ReadAllBytes
            // reaches the caller.
            try
            {
                data = System.IO.File.ReadAllBytes(msgPath);
            }
            catch (System.IO.IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }
            return _pParser->Parse(data, attachFolder, prefix, (int)attachFlag, noSave);
        }

        /// <summary>
        /// Parses the message's text itself, as ParseAll parses a file.
        /// </summary>
        public unsafe bool ParseAllEx(string msgData, string attachFolder, string prefix, AttachFlag attachFlag, bool noSave)
        {
            // The text is turned into UTF-8 bytes so that the same native Parse used for files can
            // take it.
            return _pParser->Parse(System.Text.Encoding.UTF8.GetBytes(msgData), attachFolder, prefix, (int)attachFlag, noSave);
        }

        #region "Properties"
        public unsafe string FromName
        {
            get
            {
                // new string(char*) copies up to the first null char, so the native buffer must be
                // null-terminated UTF-16.
                return new string(_pParser->get_name_from());
            }
        }

        public unsafe string FromAddress
        {
            get { return new String(_pParser->get_addr_from()); }
        }

        public unsafe int Priority
        {
            get { return _pParser->get_prio(); }
        }

        public unsafe int TextContentSize
        {
            get { return (int)(_pParser->mailinfo_.textn_); }
        }

        public unsafe int HtmlContentSize
        {
            get { return _pParser->mailinfo_.htmln_; }
        }

        #endregion

        protected unsafe void Init()
        {
            // Creates the same kind of instance as the constructor, with the same false argument.
            _pParser = CMsgParserEx.CreateInstance(false);
        }

        unsafe CMsgParserEx* _pParser;
        
        public unsafe AuxMailParser()
        {
            _pParser = null;
            _pParser = CMsgParserEx.CreateInstance(false);
        }


        /// <summary>
        /// Releases the native parser. _pParser is set to null, so a second call does nothing.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool bDispose)
        {
            CMsgParserEx* parser = _pParser;
            if (parser != null)
            {
                CMsgParserEx.Release(parser);
                _pParser = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // SuppressFinalize stops any finalizer from running for an object that is already
            // released.
            GC.SuppressFinalize(this);
        }
    }
}
namespace std
{
	/// <summary>
	/// CopyAssign has an empty body, so assigning through it copies no state.
	/// </summary>
	[NativeCppClass]
	[MiscellaneousBits(64)]
	[DebugInfoInPDB]
	internal struct NativeAssignOps
	{
		[SpecialName]
		public unsafe static void CopyAssign(NativeAssignOps* A_0, NativeAssignOps* A_1)
		{
		}
	}
}
namespace TORVINIA.MailCarrier.AuxNet
{
	/// <summary>
	/// Holds Base64 decoding helpers that work on raw sbyte and byte pointers.
	/// </summary>
	public class AuxTnefParser
	{
		private unsafe std.ForwardIteratorBase* _attachments;

		/// <summary>
		/// Maps one character of the standard Base64 alphabet to its 6-bit value, or -1 for
		/// anything else. Because the subtraction is unsigned, a character below the range wraps to
		/// a large number and fails the check. For example, 'A' (65) gives 0, 'a' (97) gives
		/// 97-71=26, and '0' (48) gives 48+4=52.
		/// </summary>
		private int DecodeBase64Char(uint ch)
		{
			if (ch - 65u <= 25)
			{
				return (int)(ch - 65);
			}
			if (ch - 97u <= 25)
			{
				return (int)(ch - 71);
			}
			if (ch - 48u <= 9)
			{
				return (int)(ch + 4);
			}
			if (ch == 43)
			{
				return 62;
			}
			if (ch != 47)
			{
				return -1;
			}
			return 63;
		}

		/// <summary>
		/// Decodes Base64 in groups of up to four valid characters and skips invalid ones such as
		/// '='. On return *pnDestLen always holds the full decoded length. The result is 1 only if
		/// everything fit in pbDest; with a null pbDest it returns 0 and just reports the size.
		/// Example: "TWE=" gives T=19, W=22, E=4, which is 18 bits and 2 bytes, 0x4D and 0x61.
		/// </summary>
		private unsafe int Base64Decode(sbyte* szSrc, int nSrcLen, byte* pbDest, int* pnDestLen)
		{
			if (szSrc != null && pnDestLen != null)
			{
				sbyte* srcEnd = szSrc + nSrcLen;
				int written = 0;
				int noWrite = ((pbDest == null) ? 1 : 0);
				// A null char ends decoding before nSrcLen is reached.
				while (szSrc < srcEnd && *szSrc != 0)
				{
					uint bits = 0;
					int bitCount = 0;
					int charCount = 0;
					while (szSrc < srcEnd)
					{
						int value = DecodeBase64Char((uint)(*szSrc));
						szSrc++;
						if (value != -1)
						{
							bits = (bits << 6) | (uint)value;
							bitCount += 6;
							charCount++;
						}
						if (charCount >= 4)
						{
							break;
						}
					}
					// Once output would overflow the caller's capacity, writing stops for good,
					// but counting goes on so the needed size is still reported.
					if (noWrite == 0 && bitCount / 8 + written > *pnDestLen)
					{
						noWrite = 1;
					}
					// Left-aligns the group in 24 bits, so bits >> 16 always yields the next
					// output byte. In the example, 18 bits shifted by 6 give 0x4D6100.
					bits <<= 24 - bitCount;
					// A lone trailing character gives 6 bits and so no bytes.
					int byteCount = bitCount / 8;
					written += byteCount;
					for (int i = 0; i < byteCount; i++)
					{
						if (noWrite == 0)
						{
							*pbDest = (byte)(bits >> 16);
							pbDest++;
						}
						bits <<= 8;
					}
				}
				*pnDestLen = written;
				return (noWrite != 0) ? 0 : 1;
			}
			return 0;
		}
	}
	/// <summary>
	/// Owns one native TNEF parser object, allocated as raw memory and then constructed in place.
	/// </summary>
	public class AuxTnefParser2 : IDisposable
	{
		private unsafe CTnefParser2* _parser;

		public unsafe AuxTnefParser2()
		{
			_parser = null;
			// flag stays false only if ConstructTnefParser2 throws; the finally block then frees
			// the raw memory. If allocation returns null, _parser stays null.
			CTnefParser2* ptr = (CTnefParser2*)Module1.@new(4664u);
			bool flag = false;
			try
			{
				CTnefParser2* parser;
				if (ptr != null)
				{
					parser = Module1.ConstructTnefParser2(ptr);
					flag = true;
				}
				else
				{
					parser = null;
					flag = true;
				}
				_parser = parser;
			}
			finally
			{
				if (!flag)
				{
					Module1.delete(ptr);
				}
			}
		}

		/// <summary>
		/// Clears the attachments before deleting the object, then nulls the pointer so a second
		/// call has no effect.
		/// </summary>
		private unsafe void ReleaseParser()
		{
			CTnefParser2* ptr;
			if ((ptr = _parser) != null)
			{
				Module1.ClearAttachments(ptr);
				Module1.delete(ptr);
				_parser = null;
			}
		}

		/// <summary>
		/// Does the same steps as ReleaseParser; Dispose(false) and UnInit use it.
		/// </summary>
		private unsafe void FinalizeParser()
		{
			CTnefParser2* ptr = _parser;
			if (ptr != null)
			{
				Module1.ClearAttachments(ptr);
				Module1.delete(ptr);
				_parser = null;
			}
		}

		/// <summary>
		/// Builds a new list on each call by reading the native attachment array at fixed byte
		/// offsets inside the parser object.
		/// </summary>
		public unsafe List<AuxAttachContent> Attachments
		{
			get
			{
				List<AuxAttachContent> list = new List<AuxAttachContent>();
				uint num = 0;
				while (true)
				{
					CTnefParser2* ptr = (CTnefParser2*)(void*)((byte*)_parser + 4648);
					std.AttachmentVector* ptr2 = (std.AttachmentVector*)(void*)ptr;
					// Takes the first two 32-bit words at that offset as begin and end addresses
					// and divides their distance by the 1048-byte element stride; for example, a
					// distance of 3144 gives 3 entries.
					if (num >= (*(uint*)(void*)((byte*)ptr2 + 4L) - *(uint*)(void*)ptr2) / 1048)
					{
						break;
					}
					int num2 = (int)num * 1048;
					CTnefParser2.TnefAttachment2* ptr3 = (CTnefParser2.TnefAttachment2*)(void*)(*(uint*)(void*)ptr + num2);
					AuxAttachContent auxAttachContent = new AuxAttachContent();
					auxAttachContent.Type = AuxNet.AuxAttachContent.AttachType.Attachment;
					// FileName is read at offset 0 and SaveFileName at offset 522 of each element,
					// both as null-terminated UTF-16, and FileSize as an int at offset 1044.
					auxAttachContent.FileName = new string((char*)ptr3);
					auxAttachContent.SaveFileName = new string((char*)((byte*)ptr3 + 522L));
					auxAttachContent.FileSize = *(int*)((byte*)ptr3 + 1044L);
					list.Add(auxAttachContent);
					num++;
				}
				return list;
			}
		}

		/// <summary>
		/// Repeats the constructor's allocate-and-construct steps, including freeing the raw memory
		/// if construction throws.
		/// </summary>
		protected unsafe void Init()
		{
			CTnefParser2* ptr = (CTnefParser2*)Module1.@new(4664u);
			bool flag = false;
			try
			{
				CTnefParser2* parser = null;
				if (ptr != null)
				{
					parser = Module1.ConstructTnefParser2(ptr);
					flag = true;
				}
				else
				{
					parser = null;
					flag = true;
				}
				_parser = parser;
			}
			finally
			{
				if (!flag)
				{
					Module1.delete(ptr);
				}
			}
		}

		protected unsafe void UnInit()
		{
			FinalizeParser();
		}

		/// <summary>
		/// Both branches free the parser in the same way; bDispose only decides which helper runs.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool bDispose)
		{
			if (!bDispose)
			{
				FinalizeParser();
			}
			else
			{
				ReleaseParser();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
namespace std
{
	[MiscellaneousBits(64)]
	[NativeCppClass]
	[DebugInfoInPDB]
	internal struct NativeCopyOps
	{
		[SpecialName]
		public unsafe static void CopyAssign(NativeCopyOps* A_0, NativeCopyOps* A_1)
		{
		}
	}
}
namespace TORVINIA.MailCarrier.AuxNet
{
	/// <summary>
	/// Stores vCard-style fields with no parsing of its own; every string starts empty rather than
	/// null.
	/// </summary>
	public class AuxVCardNet
	{
		private string _name;

		private string _formattedName;

		private string _nickName;

		private string _addressWork;

		private string _addressHome;

		private string _organization;

		private string _title;

		private string _note;

        private string _telWork;

		private string _telHome;
		
		private string _telCell;

		private string _faxWork;

		private string _faxHome;

		private string _labelWork;

		private string _labelHome;

        private string _urlWork;

		private string _urlHome;

		private string _email;

		private string _email2;

		private string _email3;

		/// <summary>
		/// Kept as an OLE Automation date number, converted on each get and set of BirthDay.
		/// </summary>
		private double _birthDay;

		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		public string FormattedName
		{
			get
			{
				return _formattedName;
			}
			set
			{
				_formattedName = value;
			}
		}

		public string NickName
		{
			get
			{
				return _nickName;
			}
			set
			{
				_nickName = value;
			}
		}

		public string AddressWork
		{
			get
			{
				return _addressWork;
			}
			set
			{
				_addressWork = value;
			}
		}

		public string AddressHome
		{
			get
			{
				return _addressHome;
			}
			set
			{
				_addressHome = value;
			}
		}

		public string Organization
		{
			get
			{
				return _organization;
			}
			set
			{
				_organization = value;
			}
		}

		public string Title
		{
			get
			{
				return _title;
			}
			set
			{
				_title = value;
			}
		}

		public string Note
		{
			get
			{
				return _note;
			}
			set
			{
				_note = value;
			}
		}

		public string TelWork
		{
			get
			{
				return _telWork;
			}
			set
			{
				_telWork = value;
			}
		}

		public string TelHome
		{
			get
			{
				return _telHome;
			}
			set
			{
				_telHome = value;
			}
		}

		public string TelCell
		{
			get
			{
				return _telCell;
			}
			set
			{
				_telCell = value;
			}
		}

		public string FaxWork
		{
			get
			{
				return _faxWork;
			}
			set
			{
				_faxWork = value;
			}
		}

		public string FaxHome
		{
			get
			{
				return _faxHome;
			}
			set
			{
				_faxHome = value;
			}
		}

		public string LabelWork
		{
			get
			{
				return _labelWork;
			}
			set
			{
				_labelWork = value;
			}
		}

		public string LabelHome
		{
			get
			{
				return _labelHome;
			}
			set
			{
				_labelHome = value;
			}
		}

		public string UrlWork
		{
			get
			{
				return _urlWork;
			}
			set
			{
				_urlWork = value;
			}
		}

		public string UrlHome
		{
			get
			{
				return _urlHome;
			}
			set
			{
				_urlHome = value;
			}
		}

		public string Email
		{
			get
			{
				return _email;
			}
			set
			{
				_email = value;
			}
		}

		public string Email2
		{
			get
			{
				return _email2;
			}
			set
			{
				_email2 = value;
			}
		}

		public string Email3
		{
			get
			{
				return _email3;
			}
			set
			{
				_email3 = value;
			}
		}

		/// <summary>
		/// An unset value of 0.0 comes back as the OLE Automation epoch, not DateTime.MinValue.
		/// </summary>
		public DateTime BirthDay
		{
			get
			{
				return DateTime.FromOADate(_birthDay);
			}
			set
			{
				_birthDay = value.ToOADate();
			}
		}

		public AuxVCardNet()
		{
			string text = "";
			_name = text;
			_formattedName = text;
			_nickName = text;
			_addressWork = text;
			_addressHome = text;
			_organization = text;
			_title = text;
			_note = text;
			_telWork = text;
			_telHome = text;
			_telCell = text;
			_faxWork = text;
			_faxHome = text;
			_labelWork = text;
			_labelHome = text;
			_urlWork = text;
			_urlHome = text;
			_email = text;
			_email2 = text;
			_email3 = text;
			_birthDay = 0.0;
		}
	}
}
namespace NativeRuntime
{
	/// <summary>
	/// The stack holds EventHandler delegates, so enumeration runs the most recently added handler
	/// first.
	/// </summary>
	internal class ModuleUninitializer : Stack
	{
		private static object @lock;

		internal static ModuleUninitializer _ModuleUninitializer;

		/// <summary>
		/// Creating the singleton here subscribes it to the unload events once per application
		/// domain.
		/// </summary>
		[SecurityCritical]
		static ModuleUninitializer()
		{
			@lock = new object();
			_ModuleUninitializer = new ModuleUninitializer();
		}

		[SecuritySafeCritical]
		private ModuleUninitializer()
		{
			// The same handler is attached to both DomainUnload and ProcessExit.
			EventHandler value = SingletonDomainUnload;
			AppDomain.CurrentDomain.DomainUnload += value;
			AppDomain.CurrentDomain.ProcessExit += value;
		}

		[PrePrepareMethod]
		[SecurityCritical]
		private void SingletonDomainUnload(object source, EventArgs arguments)
		{
			bool lockTaken = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				RuntimeHelpers.PrepareConstrainedRegions();
				Monitor.Enter(@lock, ref lockTaken);
				// The whole run happens under @lock, so AddHandler can't push a handler while the
				// stack is being enumerated.
				IEnumerator enumerator = GetEnumerator();
				try
				{
					// An exception from one handler ends the loop, and the handlers after it do
					// not run; the finally blocks still release the lock.
					while (enumerator.MoveNext())
					{
						((EventHandler)enumerator.Current)(source, arguments);
					}
				}
				finally
				{
					IDisposable disposable = enumerator as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(@lock);
				}
			}
		}

		[SecuritySafeCritical]
		internal void AddHandler(EventHandler handler)
		{
			bool lockTaken = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				RuntimeHelpers.PrepareConstrainedRegions();
				Monitor.Enter(@lock, ref lockTaken);
				// PrepareDelegate prepares the handler ahead of time so it can run inside the
				// constrained region at unload.
				RuntimeHelpers.PrepareDelegate(handler);
				Push(handler);
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(@lock);
				}
			}
		}
	}
}
namespace NativeRuntime
{
	[Serializable]
	internal class OpenMPWithMultipleAppdomainsException : Exception
	{
		/// <summary>
		/// The serialization constructor that [Serializable] exceptions need in order to be rebuilt
		/// from SerializationInfo.
		/// </summary>
		protected OpenMPWithMultipleAppdomainsException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		public OpenMPWithMultipleAppdomainsException()
		{
		}
	}
}
