namespace OBE6_CmdResponse
{
	///<summary>
	/// Defines what an OBE message is
	///</summary>
	public interface IOBEMessage
	{
		///<summary>
		/// is this a debug message?
		///</summary>
		bool IsDebugMsg
		{
			get;
			set;
		}

		///<summary>
		/// The ID of the command - this is lower byte of the ushort
		///</summary>
		ushort CommandId
		{
			get;
			set;
		}

		///<summary>
		/// The base of the command 0x001x, 0x002x, 0x003x, 0x004x, 0x005x, 0x006x
		/// - this is the upper byte of the ushort.
		///</summary>
		ushort CommandBaseId
		{
			// There is no setter, so implementations derive this value rather than take it from
			// callers.
			get;
		}

		///<summary>
		/// Returns the byte form of the message.
		///</summary>
		///<return>
		/// The byte[] version of the message.
		///</return>
		byte[] GetBytes ();

		///<summary>
		/// Provides read-only access to the payload for the message
		///</summary>
		byte[] Payload 
		{
			get;
		}

		#region Adding functions
		///<summary>
		/// Add data to the message packed as per the implementation
		///</summary>
		void AddPayloadData (byte value);

		///<summary>
		/// Add data to the message packed as per the implementation
		///</summary>
		void AddPayloadData (uint value);

		///<summary>
		/// Add data to the message packed as per the implementation
		///</summary>
		void AddPayloadData (int value);

		///<summary>
		/// Add data to the message packed as per the implementation
		///</summary>
		void AddPayloadData (bool boolValue);


		///<summary>
		/// Add data to the message packed as per the implementation
		///</summary>
		void AddPayloadData (byte[] data);

		///<summary>
		/// Add data to the message packed as per the implementation
		///</summary>
		void AddPayloadData (uint[] data);

		///<summary>
		/// Add data to the message packed as per the implementation
		///</summary>
		void AddPayloadData (int[] data);

		///<summary>
		/// Add string data to the message packed as per the implementation
		///</summary>
		void AddPayloadData (string data);
		#endregion //Adding functions

		#region Extracting functions
		///<summary>
		/// Extract the uint values from the payload at index
		///</summary>
		///<return>
		/// The reconstructed uint value
		///</return>
		uint ExtractDataFromPayloadUInt32 (int index);

		///<summary>
		/// Extract the int values from the payload at index
		///</summary>
		///<return>
		/// The reconstructed int value
		///</return>
		int	ExtractDataFromPayloadInt (int index);


		///<summary>
		/// Extract the bool values from the payload at index
		///</summary>
		///<return>
		/// The reconstructed bool value
		///</return>
		bool ExtractDataFromPayloadBoolean (int index);

		///<summary>
		/// Extract the uint[] values from the payload at index
		///</summary>
		///<return>
		/// The uint[] extracted - null if the number stored in the first four bytes == 0
		///</return>
		uint[] ExtractDataFromPayloadUInt32Array (int index);

		///<summary>
		/// Extract the uint[] values from the payload at index
		///</summary>
		///<return>
		/// The int[] extracted - null if the number stored in the first four bytes == 0
		///</return>
		int []ExtractDataFromPayloadIntArray (int index);

		///<summary>
		/// Extract the specified number of bytes from the packed data from the start index
		///</summary>
		///<return>
		/// The byte[] extracted.
		///</return>
		byte[] ExtractDataFromPayloadByteArray (int startIndex, int length);

		///<summary>
		/// Extract the ULong of data from the packed message from the index.
		///</summary>
		///<return>
		/// The extracted ULong vaule.
		///</return>
		ulong ExtractDataFromPayloadULong (int index);

		#endregion //Extracting Functions
	}


	///<summary>
	/// Defines what an OBE response message is
	///</summary>
	public interface IOBEResponse : IOBEMessage
	{
		///<summary>
		/// Error code or Debug ID in the returned response
		///</summary>
		uint CompletionCode
		{
			get;
			set;
		}
	}
}
