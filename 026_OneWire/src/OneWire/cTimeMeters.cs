namespace OneWire
{
    /// <summary>
    /// Holds one entry per time meter type, indexed by the numeric value of eTIME_METER_TYPE. The
    /// array slot order must match the enum order.
    /// </summary>
    internal class cTimeMeters
    {
        public bool AnyMeterChanged
        {
            get { return locAnyMeterChanged; }
        }

        /// <summary>
        /// The int overloads check index &lt; 5 while the enum overloads check against eMaxType,
        /// and the array has 6 slots. A negative index passes the int check and throws
        /// IndexOutOfRangeException.
        /// </summary>
        private int MaxIndex = 5;
        private bool locAnyMeterChanged = false;
        /// <summary>
        /// The extra sixth slot holds the eMaxType entry, which the getters and setters never
        /// reach.
        /// </summary>
        public OBE6_CmdResponse.sTimeMeter[] TimeMeter = new OBE6_CmdResponse.sTimeMeter[6];

        /// <summary>
        /// Constructor - initialises each time meter
        /// </summary>
        /// <remarks></remarks>
        public cTimeMeters()
        {
            TimeMeter[0].MeterLabel = "Instrument";
            TimeMeter[0].MeterType = OBE6_CmdResponse.eTIME_METER_TYPE.eInstrument;

            TimeMeter[1].MeterLabel = "Laser";
            TimeMeter[1].MeterType = OBE6_CmdResponse.eTIME_METER_TYPE.eMonoLaser;

            TimeMeter[2].MeterLabel = "NIR Source";
            TimeMeter[2].MeterType = OBE6_CmdResponse.eTIME_METER_TYPE.eNIRSource;

            TimeMeter[3].MeterLabel = "MIR Source";
            TimeMeter[3].MeterType = OBE6_CmdResponse.eTIME_METER_TYPE.eMIRSource;

            TimeMeter[4].MeterLabel = "MIR Amp Hours";
            TimeMeter[4].MeterType = OBE6_CmdResponse.eTIME_METER_TYPE.eMIRSource_Amp_Minutes;

            // leftover for eTIME_METER_TYPE.eMaxType;
            TimeMeter[5].MeterLabel = "END";
            TimeMeter[5].MeterType = OBE6_CmdResponse.eTIME_METER_TYPE.eMaxType;

            // The eMaxType slot is left out, so only the real meters are cleared.
            for (OBE6_CmdResponse.eTIME_METER_TYPE index = OBE6_CmdResponse.eTIME_METER_TYPE.eInstrument; index < OBE6_CmdResponse.eTIME_METER_TYPE.eMaxType; index++)
            {
                TimeMeter[(int)index].TimeValueMinutes = 0;
                TimeMeter[(int)index].yMeterChanged = false;
            }

            locAnyMeterChanged = false;
        }

        /// <summary>
        /// Clears both the per-meter flags and the summary flag, so AnyMeterChanged is false until
        /// the next Set or Reset.
        /// </summary>
        public void ResetMeterChangedFlags()
        {
            locAnyMeterChanged = false;
            for (OBE6_CmdResponse.eTIME_METER_TYPE index = OBE6_CmdResponse.eTIME_METER_TYPE.eInstrument; index < OBE6_CmdResponse.eTIME_METER_TYPE.eMaxType; index++)
            {
                TimeMeter[(int)index].yMeterChanged = false;
            }
        }

        /// <summary>
        /// Setter for the time meter, based on index values
        /// </summary>
        /// <param name="index"></param>
        /// <param name="Value"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public bool SetMeterTime(int index, uint Value)
        {
            if (index < MaxIndex)
            {
                TimeMeter[index].TimeValueMinutes = Value;
                // Any write marks the meter as changed, even when the value is the same as before.
                TimeMeter[index].yMeterChanged = true;
                locAnyMeterChanged = true;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Setter for the time meter, based on the OBE6 enum types
        /// </summary>
        /// <param name="MeterType"></param>
        /// <param name="Value"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public bool SetMeterTime(OBE6_CmdResponse.eTIME_METER_TYPE MeterType, uint Value)
        {
            // Any enum value below eMaxType passes, including a negative value cast to the enum,
            // which would then throw when used as an index.
            if (MeterType < OBE6_CmdResponse.eTIME_METER_TYPE.eMaxType)
            {
                TimeMeter[(int)MeterType].TimeValueMinutes = Value;
                TimeMeter[(int)MeterType].yMeterChanged = true;
                locAnyMeterChanged = true;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Resets the Time Meter, based on index value
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public bool ResetMeterTime(int index)
        {
            // A reset counts as a change, so the zero value will show as changed until
            // ResetMeterChangedFlags is called.
            if (index < MaxIndex)
            {
                TimeMeter[index].TimeValueMinutes = 0;
                TimeMeter[index].yMeterChanged = true;
                locAnyMeterChanged = true;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Resets the Time Meter, based on the OBE6 enum types
        /// </summary>
        /// <param name="MeterType"></param>
        /// <returns></returns>
        public bool ResetMeterTime(OBE6_CmdResponse.eTIME_METER_TYPE MeterType)
        {
            if (MeterType < OBE6_CmdResponse.eTIME_METER_TYPE.eMaxType)
            {
                TimeMeter[(int)MeterType].TimeValueMinutes = 0;
                TimeMeter[(int)MeterType].yMeterChanged = true;
                locAnyMeterChanged = true;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Getter for the time value field in minutes, of a meter, based on index value
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public uint GetMeterTime(int index)
        {
            // For an index that is out of range this returns 0, which cannot be told apart from a
            // meter that reads zero.
            if (index < MaxIndex)
            {
                return TimeMeter[index].TimeValueMinutes;
            }
            else
                return 0;
        }

        /// <summary>
        /// Getter for the time value field in minutes, of a meter, based on the OBE6 enum types
        /// </summary>
        /// <param name="MeterType"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public uint GetMeterTime(OBE6_CmdResponse.eTIME_METER_TYPE MeterType)
        {
            if (MeterType < OBE6_CmdResponse.eTIME_METER_TYPE.eMaxType)
            {
                return TimeMeter[(int)MeterType].TimeValueMinutes;
            }
            else
                return 0;
        }

        /// <summary>
        /// Getter for the Label string of the meter from index value
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public string GetMeterLabel(int index)
        {
            // For an index that is out of range this returns "?" instead of throwing.
            if (index < MaxIndex)
            {
                return TimeMeter[index].MeterLabel;
            }
            else
                return "?";
        }

        /// <summary>
        /// Getter for the Label string of the meter from OBE6 enum types
        /// </summary>
        /// <param name="MeterType"></param>
        /// <returns></returns>
        public string GetMeterLabel(OBE6_CmdResponse.eTIME_METER_TYPE MeterType)
        {
            if (MeterType < OBE6_CmdResponse.eTIME_METER_TYPE.eMaxType)
            {
                return TimeMeter[(int)MeterType].MeterLabel;
            }
            else
                return "?";
        }

        /// <summary>
        /// Returns the flag indicating whether the selected meter has been changed, based on index value
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool HasMeterChanged(int index)
        {
            if (index < MaxIndex)
            {
                return TimeMeter[index].yMeterChanged;
            }
            else
                return false;
        }

        /// <summary>
        /// Returns the flag indicating whether the selected meter has been changed, based on OBE6 enum types
        /// </summary>
        /// <param name="MeterType"></param>
        /// <returns></returns>
        public bool HasMeterChanged(OBE6_CmdResponse.eTIME_METER_TYPE MeterType)
        {
            if (MeterType < OBE6_CmdResponse.eTIME_METER_TYPE.eMaxType)
            {
                return TimeMeter[(int)MeterType].yMeterChanged;
            }
            else
                return false;
        }

    }

}
