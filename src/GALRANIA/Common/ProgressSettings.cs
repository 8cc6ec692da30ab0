/*
 * Holds the settings for a progress popup: whether it is shown, how many lines it keeps, which of
 * nine screen positions it takes and its four margins. The binary form written by Serialize is
 * always version 1. The Deserializer constructor reads it back, also accepts version 0, and falls
 * back to defaults on any failure. The nine-token text from ToString is parsed back by the
 * Settings setter, while CmdLine gives a six-number form without the enabled and close flags.
 */
namespace GALRANIA.Common
{
    using System;

    public class ProgressSettings
    {
        /// <summary>
        /// These initial values are the defaults, and the catch block in the Deserializer
        /// constructor restores the same set.
        /// </summary>
        public bool CloseDuringValidation = true;
        public bool Enabled = true;
        public int BottomMargin = 50;
        public int LeftMargin = 15;
        public PopupLocation Location = PopupLocation.BottomRight;
        public int MaxLines = 20;
        public int RightMargin = 40;
        public int TopMargin = 15;

        public ProgressSettings()
        {
        }

        /// <summary>
        /// Reads a version number, then the fields in the order Serialize writes them; version 0
        /// has no CloseDuringValidation flag, so that flag is forced to true.
        /// </summary>
        public ProgressSettings(Deserializer reader)
        {
            try
            {
                switch (reader.ReadInt32())
                {
                    case 0:
                        this.Enabled = reader.ReadBoolean();
                        this.MaxLines = reader.ReadInt32();
                        this.CloseDuringValidation = true;
                        this.Location = (PopupLocation) reader.ReadInt32();
                        this.TopMargin = reader.ReadInt32();
                        this.LeftMargin = reader.ReadInt32();
                        this.BottomMargin = reader.ReadInt32();
                        this.RightMargin = reader.ReadInt32();
                        return;

                    case 1:
                        this.Enabled = reader.ReadBoolean();
                        this.MaxLines = reader.ReadInt32();
                        this.CloseDuringValidation = reader.ReadBoolean();
                        this.Location = (PopupLocation) reader.ReadInt32();
                        this.TopMargin = reader.ReadInt32();
                        this.LeftMargin = reader.ReadInt32();
                        this.BottomMargin = reader.ReadInt32();
                        this.RightMargin = reader.ReadInt32();
                        return;
                }
                // Any version other than 0 or 1 ends up in the catch below, the same as a failed
                // read.
                throw new Exception("Deserialization: Unexpected version.");
            }
            catch (Exception)
            {
                // Overwrites every field, including any already read before the failure, so a bad
                // record yields a fully default object instead of a half-read one.
                this.Enabled = true;
                this.MaxLines = 20;
                this.CloseDuringValidation = true;
                this.Location = PopupLocation.BottomRight;
                this.TopMargin = 15;
                this.LeftMargin = 15;
                this.BottomMargin = 50;
                this.RightMargin = 40;
            }
        }

        /// <summary>
        /// The order is MaxLines, Location as its number, then the top, left, bottom and right
        /// margins; the defaults give "20 8 15 15 50 40".
        /// </summary>
        public string CmdLine()
        {
            return string.Format("{0} {1} {2} {3} {4} {5}", new object[] { this.MaxLines, (int) this.Location, this.TopMargin, this.LeftMargin, this.BottomMargin, this.RightMargin });
        }

        public void Serialize(Serializer writer)
        {
            // This version tag selects case 1 in the Deserializer constructor, so the field order
            // below must match that branch.
            writer.Write(1);
            writer.Write(this.Enabled);
            writer.Write(this.MaxLines);
            writer.Write(this.CloseDuringValidation);
            writer.Write((int) this.Location);
            writer.Write(this.TopMargin);
            writer.Write(this.LeftMargin);
            writer.Write(this.BottomMargin);
            writer.Write(this.RightMargin);
        }

        public override string ToString()
        {
            // Gives nine tokens: the enabled flag, the six CmdLine values, a constant 1 marker and
            // the close flag. The defaults give "1 20 8 15 15 50 40 1 1", which the Settings
            // setter reads back.
            return string.Format("{0} {1} {2} {3} {4} {5} {6} {7} {8}", new object[] { this.Enabled ? 1 : 0, this.MaxLines, (int) this.Location, this.TopMargin, this.LeftMargin, this.BottomMargin, this.RightMargin, 1, this.CloseDuringValidation ? 1 : 0 });
        }

        /// <summary>
        /// Needs at least seven numeric tokens, or it throws. Text with fewer than nine tokens, or
        /// no "1" marker, leaves CloseDuringValidation true.
        /// </summary>
        public string Settings
        {
            set
            {
                string[] tokens = value.Split(new char[] { ' ' });
                // Only the value 1 enables the popup; a non-numeric token makes Convert.ToInt32
                // throw a FormatException.
                this.Enabled = 1 == Convert.ToInt32(tokens[0]);
                this.MaxLines = Convert.ToInt32(tokens[1]);
                this.Location = (PopupLocation) Convert.ToInt32(tokens[2]);
                this.TopMargin = Convert.ToInt32(tokens[3]);
                this.LeftMargin = Convert.ToInt32(tokens[4]);
                this.BottomMargin = Convert.ToInt32(tokens[5]);
                this.RightMargin = Convert.ToInt32(tokens[6]);
                this.CloseDuringValidation = true;
                // Token 7 must be "1" and a ninth token must exist before token 8 is read; for
                // example, "1 20 8 15 15 50 40 1 0" clears the flag.
                if ((8 < tokens.Length) && ("1" == tokens[7]))
                {
                    this.CloseDuringValidation = 1 == Convert.ToInt32(tokens[8]);
                }
            }
        }

        /// <summary>
        /// The values are numbered row by row across a 3x3 grid, from TopLeft = 0 to BottomRight =
        /// 8. This number is what Serialize and both text forms store.
        /// </summary>
        public enum PopupLocation
        {
            BottomCenter = 7,
            BottomLeft = 6,
            BottomRight = 8,
            MiddleCenter = 4,
            MiddleLeft = 3,
            MiddleRight = 5,
            TopCenter = 1,
            TopLeft = 0,
            TopRight = 2
        }
    }
}
