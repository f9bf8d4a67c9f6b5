/*
 * InterfaceStatus holds the last command, mode, return code and exception code of a communications
 * link, and starts at the none, idle, init and no-exception values. PelbemexInterface creates one
 * such status when it is constructed. Derived classes implement SendRequest and Dispose, and the
 * getters read fields of that shared status.
 */
using System;
using System.Runtime.CompilerServices;

namespace RalsaRo
{
	public class InterfaceStatus
	{
		public Interface_Commands command;
		public Interface_Modes mode;
		public Interface_Returns return_code;
		public Interface_Exception_Codes exception_code;

		public InterfaceStatus()
		{
			command        = Interface_Commands.MB_NONE;
			mode           = Interface_Modes.M_MB_IDLE;
			return_code    = Interface_Returns.R_MB_INIT;
			exception_code = Interface_Exception_Codes.NoException;
		}
	}

	/// <summary>
	/// Defines the communications interface base class for the PelbemexDevice
	/// </summary>
	public abstract class PelbemexInterface : IDisposable
	{
		/// <summary>
		/// Protected so that derived transports can write the fields that the public getters
		/// report.
		/// </summary>
		protected InterfaceStatus status;

		public abstract void SendRequest(InterfaceRequest request);

		public abstract void Dispose();

		public PelbemexInterface() { this.status = new InterfaceStatus(); }

		public Interface_Returns GetStatus() { return this.status.return_code; }

		public Interface_Modes GetMode() { return this.status.mode; }

		public Interface_Exception_Codes GetExceptionCode() { return this.status.exception_code; }
	}
}
