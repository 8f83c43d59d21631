using System.ComponentModel;
using System.Linq;

namespace AlroVel.ElementExtentions.StorageClasses.CNC.DataClasses
{
    /// <summary>
    /// Class designed to hold values for speicific Operation Commands for CNC Machines in Init Files.
    /// </summary>
    public class CncCommandInfo : INotifyPropertyChanged
    {
        #region Private Members

        private CncCommand command;
        /// <summary>
        /// Starts empty rather than null, so an instance made with the parameterless constructor
        /// still has a usable code string. The setter does not stop null being assigned later.
        /// </summary>
        private string commandCode = "";
        private double commandLength;
        private double dimensionFromStartEnd;
        private double commandTolerance;
		#endregion

		#region Constructors

		/// <summary>
		/// Leaves Command at its default value and all three dimensions at zero, so callers must
		/// set them before use.
		/// </summary>
		public CncCommandInfo()
        { }

		/// <param name="command">Command called in Command Info file.</param>
		/// <param name="commandCode">Code for Command to be used in in Shape Basic (SBS) File.</param>
		/// <param name="dimensionFromStartEnd">Dimension From the start or end of the part, will be Cut, hole, etc starts at, or ends
		/// if direction is towards us.</param>
		/// <param name="commandLength">Length of the command.</param>
		/// <param name="commandTolerance">This is the tollerance of value relative to the start or end of the part (in/out) for this command.</param>
		public CncCommandInfo(CncCommand command, string commandCode, double dimensionFromStartEnd, double commandLength, double commandTolerance)
        {
            // Values pass through the properties, which store them unchanged. Nothing here checks
            // for negative, duplicate or empty input.
            Command = command;
            CommandCode = commandCode;
            DimensionFromStartEnd = dimensionFromStartEnd;
            CommandLength = commandLength;
            CommandTolerance = commandTolerance;
        }

        #endregion



        #region Public Members

        /// <summary>
        /// Command called for in command info file (command.txt)
        /// </summary>
        public CncCommand Command
        {
            get { return command; }
            set { command = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Command))); }
        }

		/// <summary>
		/// Code for command in Shape Basic System File.
		/// </summary>
		public string CommandCode
		{
			get { return commandCode; }
			set { commandCode = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CommandCode))); }
		}

		/// <summary>
		/// Dimension of start of cut, hole, start or end location of native command.
		/// </summary>
		public double DimensionFromStartEnd
		{
			get { return dimensionFromStartEnd; }
			set { dimensionFromStartEnd = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(DimensionFromStartEnd))); }
		}

		/// <summary>
		/// Distance from the start, or end of the part the command should end.
		/// </summary>
		public double CommandTolerance
		{
			get { return commandTolerance; }
			set { commandTolerance = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CommandTolerance))); }
		}

		/// <summary>
		/// Length of the command.
		/// </summary>
		public double CommandLength
		{
			get { return commandLength; }
			set { commandLength = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CommandLength))); }
		}

		#endregion

		public event PropertyChangedEventHandler PropertyChanged;
	}
}
