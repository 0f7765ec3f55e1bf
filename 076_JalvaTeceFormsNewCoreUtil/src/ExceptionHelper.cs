/*
 * Formats exceptions as text and logs them through log4net, and searches an exception chain for
 * message fragments. The outer exception gets its message, source, its own stack trace and the
 * current environment stack trace, while each inner exception gets only its message.
 */
using System;
using log4net;

namespace JalvaTec.eForms.New.Core.Util
{
	public static class ExceptionHelper
	{
		static string NewLine = Environment.NewLine;

		public static string FormatExceptionMsg(Exception ex)
		{
			var message = "MENSAGEM: {0} {1} " +
				"SOURCE: {2} {3} " +
				"STACKTRACE EX: {4} {5} " +
				"STACKTRACE Env: {6}";

			if (ex == null)
				return String.Empty;

			var exmessage = (String.IsNullOrEmpty(ex.Message) ? String.Empty : ex.Message);
			var exsource = (String.IsNullOrEmpty(ex.Source) ? String.Empty : ex.Source);
			var exstacktrace = (String.IsNullOrEmpty(ex.StackTrace) ? String.Empty : ex.StackTrace);

			// Environment.StackTrace is read at formatting time, so it shows the caller's path
			// into this method, not where the exception was thrown.
			return String.Format(message,
				exmessage, NewLine,
				exsource, NewLine, exstacktrace, NewLine, (!String.IsNullOrEmpty(Environment.StackTrace) ? Environment.StackTrace : String.Empty));
		}

		public static string FormatInnerExceptionMsg(Exception ex)
		{
			var message = "INNER EXCEPTION - MENSAGEM: {0}";

			if (ex == null)
				return String.Empty;

			var exmessage = (String.IsNullOrEmpty(ex.Message) ? String.Empty : ex.Message);

			return String.Format(message,
				exmessage);
		}

		public static void LogAllInnerException(Exception ex, ILog log, bool isInnerException = false)
		{
			// The first call logs the full format; the recursive calls pass true, so each inner
			// exception is logged with its message only.
			log.Error(!isInnerException ? FormatExceptionMsg(ex) : FormatInnerExceptionMsg(ex));

			if (ex.InnerException != null)
				LogAllInnerException(ex.InnerException, log, true);
		}

		public static bool ExceptionHasMessage(Exception ex, params string[] texts)
		{
			return CourseExceptionMessages(ex, texts);
		}

		private static bool CourseExceptionMessages(Exception ex, params string[] texts)
		{
			// Matching ignores case. Any hit returns true, otherwise the search moves to the inner
			// exception and ends false at the end of the chain.
			for (int i = 0; i < texts.Length; i++)
			{
				var text = texts[i];
				if (ex.Message != null)
				{
					if (ex.Message.ToLower().Contains(text.ToLower()))
						return true;
				}
			}

			if (ex.InnerException != null)
				return CourseExceptionMessages(ex.InnerException, texts);

			return false;
		}
	}
}
