/*
 * Holds one connector's export options: batch splitting, document and image selection, size and
 * resolution limits, scaling, quality, black-and-white conversion and a Connector. The values
 * travel through ISerializable: Serialize writes a version number followed by every field, and
 * Deserialize reads that number and picks which fields the stream holds for it. Fields a version
 * lacks are set to defaults, so a settings object stored by an older layout still comes back
 * complete. A failed read leaves the object on defaults rather than throwing. Both methods return
 * or fill the same instance, so the object's state after Deserialize depends only on the stream,
 * apart from an unknown version.
 */
using System;
using System.Drawing;
using System.Globalization;
using GALRANIA.Common;

namespace TaltaZa
{
	#region KonnectorSettings

	internal class KonnectorSettings : ISerializable
	{
		internal bool Enabled = false;
		internal string Description = String.Empty;

		internal bool SplitBatch = false;
		internal string SplitBatchField = String.Empty;

		internal Selection DocumentSelection = Selection.All;
		internal string DocumentsList = String.Empty;
		internal string DocumentsField = String.Empty;

		internal Selection ImageSelection = Selection.All;
		internal bool OfSize = false;
		internal string ImageList = String.Empty;
		/// <summary>
		/// The size limits are kept in centimetres; the non-metric defaults below are whole inches
		/// multiplied by 2.54.
		/// </summary>
		internal SizeF MinimumCm = new SizeF();
		internal SizeF MaximumCm = new SizeF();
		internal bool OfResolution = false;
		internal int Resolution = 200;
		internal bool Rescale = false;
		internal int Scale = 0;
		internal int Quality = 82;
		internal bool ConvertToBw = false;
		internal int FaintText = 1;
		
		/// <summary>
		/// Placeholder built from Guid.Empty; the full constructor and Deserialize replace it.
		/// </summary>
		internal Connector Connector = new Connector(Guid.Empty);

		public Guid TypeId
		{
			// A new Guid is parsed from the same constant on each call, so the value is fixed for
			// the type.
			get { return new Guid("{FF055EDB-6A02-4598-97A6-3BD94E6B7163}"); }
		}
		public string Label
		{
			get { return "Multi - Stream"; }
		}
		internal KonnectorSettings()
		{
		}
		/// <summary>
		/// Sets the same defaults as the catch block in Deserialize, except that Enabled and
		/// Connector come from the arguments.
		/// </summary>
		internal KonnectorSettings(Connector connector, bool enabled)
		{
			this.Enabled = enabled;

			this.Description = String.Empty;

			this.SplitBatch = false;
			this.SplitBatchField = String.Empty;

			this.DocumentSelection = Selection.All;
			this.DocumentsList = String.Empty;
			this.DocumentsField = String.Empty;

			this.ImageSelection = Selection.All;
			this.OfSize = false;
			this.ImageList = String.Empty;
			// Default page-size bounds depend on the machine's current region, so two machines can
			// create different defaults.
			if (RegionInfo.CurrentRegion.IsMetric)
			{
				this.MinimumCm = new SizeF(20.0f, 28.0f);
				this.MaximumCm = new SizeF(23.0f, 32.0f);
			}
			else
			{
				// In inches this gives a minimum of 20.32 x 25.4 cm (8 x 10 in) and a maximum of
				// 22.86 x 30.48 cm (9 x 12 in).
				this.MinimumCm = new SizeF(8 * 2.54f, 10 * 2.54f);
				this.MaximumCm = new SizeF(9 * 2.54f, 12 * 2.54f);
			}
			this.OfResolution = false;
			this.Resolution = 200;
			this.Rescale = false;
			this.Scale = 0;
			this.Quality = 82;
			this.ConvertToBw = false;
			this.FaintText = 1;

			this.Connector = connector;
		}
		/// <summary>
		/// Reads fields in exactly the order the matching version wrote them; reading one value too
		/// many or too few shifts every later field, including the Connector data at the end.
		/// </summary>
		public ISerializable Deserialize(Deserializer reader)
		{
			try
			{
				// These five fields exist only in later layouts, so they are reset first and keep
				// these values when an older version is read.
				this.SplitBatch = false;
				this.SplitBatchField = String.Empty;

				this.Rescale = false;
				this.Scale = 0;
				this.Quality = 82;

				// The version number always comes first, as Serialize writes it.
				int version = reader.ReadInt32();
				switch (version)
				{
					case 0:
						// Version 0 stored no Enabled flag, so such settings are treated as
						// enabled.
						this.Enabled = true;

						// Versions 0 to 3 pass Description through Convert, which wraps it in
						// quotes and marks embedded quotes.
						this.Description = Convert(reader.ReadString());

						this.DocumentSelection = Selection.All;
						this.DocumentsList = String.Empty;
						this.DocumentsField = String.Empty;

						this.ImageSelection = (Selection)reader.ReadInt32();
						this.OfSize = reader.ReadBoolean();
						this.ImageList = reader.ReadString();
						this.MinimumCm = new SizeF(reader.ReadSingle(), reader.ReadSingle());
						this.MaximumCm = new SizeF(reader.ReadSingle(), reader.ReadSingle());
						this.OfResolution = reader.ReadBoolean();
						this.Resolution = reader.ReadInt32();

						// Versions 0 and 1 have no black-and-white fields, so conversion is off
						// and FaintText is 1.
						this.ConvertToBw = false;
						this.FaintText = 1;

						this.Connector = new Connector(reader);
						break;
					case 1:
						this.Enabled = reader.ReadBoolean();

						this.Description = Convert(reader.ReadString());

						this.DocumentSelection = Selection.All;
						this.DocumentsList = String.Empty;
						this.DocumentsField = String.Empty;

						this.ImageSelection = (Selection)reader.ReadInt32();
						this.OfSize = reader.ReadBoolean();
						this.ImageList = reader.ReadString();
						this.MinimumCm = new SizeF(reader.ReadSingle(), reader.ReadSingle());
						this.MaximumCm = new SizeF(reader.ReadSingle(), reader.ReadSingle());
						this.OfResolution = reader.ReadBoolean();
						this.Resolution = reader.ReadInt32();

						this.ConvertToBw = false;
						this.FaintText = 1;

						this.Connector = new Connector(reader);
						break;
					case 2:
						this.Enabled = reader.ReadBoolean();

						this.Description = Convert(reader.ReadString());

						this.DocumentSelection = Selection.All;
						this.DocumentsList = String.Empty;
						this.DocumentsField = String.Empty;

						this.ImageSelection = (Selection)reader.ReadInt32();
						this.OfSize = reader.ReadBoolean();
						this.ImageList = reader.ReadString();
						this.MinimumCm = new SizeF(reader.ReadSingle(), reader.ReadSingle());
						this.MaximumCm = new SizeF(reader.ReadSingle(), reader.ReadSingle());
						this.OfResolution = reader.ReadBoolean();
						this.Resolution = reader.ReadInt32();

						this.ConvertToBw = reader.ReadBoolean();
						this.FaintText = reader.ReadInt32();

						this.Connector = new Connector(reader);
						break;
					case 3:
						this.Enabled = reader.ReadBoolean();

						this.Description = Convert(reader.ReadString());

						// From version 3 on, the document selection and its list and field are
						// stored; earlier versions select all documents.
						this.DocumentSelection = (Selection)reader.ReadInt32();
						this.DocumentsList = reader.ReadString();
						this.DocumentsField = reader.ReadString();

						this.ImageSelection = (Selection)reader.ReadInt32();
						this.OfSize = reader.ReadBoolean();
						this.ImageList = reader.ReadString();
						this.MinimumCm = new SizeF(reader.ReadSingle(), reader.ReadSingle());
						this.MaximumCm = new SizeF(reader.ReadSingle(), reader.ReadSingle());
						this.OfResolution = reader.ReadBoolean();
						this.Resolution = reader.ReadInt32();

						this.ConvertToBw = reader.ReadBoolean();
						this.FaintText = reader.ReadInt32();

						this.Connector = new Connector(reader);
						break;
					case 4:
						this.Enabled = reader.ReadBoolean();

						// From version 4 on, Description is stored as is and no longer passed
						// through Convert.
						this.Description = reader.ReadString();

						this.DocumentSelection = (Selection)reader.ReadInt32();
						this.DocumentsList = reader.ReadString();
						this.DocumentsField = reader.ReadString();

						this.ImageSelection = (Selection)reader.ReadInt32();
						this.OfSize = reader.ReadBoolean();
						this.ImageList = reader.ReadString();
						this.MinimumCm = new SizeF(reader.ReadSingle(), reader.ReadSingle());
						this.MaximumCm = new SizeF(reader.ReadSingle(), reader.ReadSingle());
						this.OfResolution = reader.ReadBoolean();
						this.Resolution = reader.ReadInt32();

						this.ConvertToBw = reader.ReadBoolean();
						this.FaintText = reader.ReadInt32();

						this.Connector = new Connector(reader);
						break;
					case 5:
						this.Enabled = reader.ReadBoolean();

						this.Description = reader.ReadString();

						// From version 5 on, the SplitBatch flag and its field are stored before
						// the document selection.
						this.SplitBatch = reader.ReadBoolean();
						this.SplitBatchField = reader.ReadString();

						this.DocumentSelection = (Selection)reader.ReadInt32();
						this.DocumentsList = reader.ReadString();
						this.DocumentsField = reader.ReadString();

						this.ImageSelection = (Selection)reader.ReadInt32();
						this.OfSize = reader.ReadBoolean();
						this.ImageList = reader.ReadString();
						this.MinimumCm = new SizeF(reader.ReadSingle(), reader.ReadSingle());
						this.MaximumCm = new SizeF(reader.ReadSingle(), reader.ReadSingle());
						this.OfResolution = reader.ReadBoolean();
						this.Resolution = reader.ReadInt32();

						this.ConvertToBw = reader.ReadBoolean();
						this.FaintText = reader.ReadInt32();

						this.Connector = new Connector(reader);
						break;
					case 6:
						this.Enabled = reader.ReadBoolean();

						this.Description = reader.ReadString();

						this.SplitBatch = reader.ReadBoolean();
						this.SplitBatchField = reader.ReadString();

                        this.DocumentSelection = (Selection)reader.ReadInt32();
                        this.DocumentsList = reader.ReadString();
                        this.DocumentsField = reader.ReadString();


						this.ImageSelection = (Selection)reader.ReadInt32();
						this.OfSize = reader.ReadBoolean();
						this.ImageList = reader.ReadString();
						this.MinimumCm = new SizeF(reader.ReadSingle(), reader.ReadSingle());
						this.MaximumCm = new SizeF(reader.ReadSingle(), reader.ReadSingle());
						this.OfResolution = reader.ReadBoolean();
						this.Resolution = reader.ReadInt32();
						// Version 6 stores Scale and Quality but no Rescale flag, so Rescale stays
						// false from the reset above.
						this.Scale = reader.ReadInt32();
						this.Quality = reader.ReadInt32();

						this.ConvertToBw = reader.ReadBoolean();
						this.FaintText = reader.ReadInt32();

						this.Connector = new Connector(reader); 
						break;
					case 7:
						this.Enabled = reader.ReadBoolean();

						this.Description = reader.ReadString();

						this.SplitBatch = reader.ReadBoolean();
						this.SplitBatchField = reader.ReadString();

                        this.DocumentSelection = (Selection)reader.ReadInt32();
                        this.DocumentsList = reader.ReadString();
                        this.DocumentsField = reader.ReadString();


						this.ImageSelection = (Selection)reader.ReadInt32();
						this.OfSize = reader.ReadBoolean();
						this.ImageList = reader.ReadString();
						this.MinimumCm = new SizeF(reader.ReadSingle(), reader.ReadSingle());
						this.MaximumCm = new SizeF(reader.ReadSingle(), reader.ReadSingle());
						this.OfResolution = reader.ReadBoolean();
						this.Resolution = reader.ReadInt32();
						// Version 7 is the layout Serialize writes: Rescale comes before Scale and
						// Quality.
						this.Rescale = reader.ReadBoolean();
						this.Scale = reader.ReadInt32();
						this.Quality = reader.ReadInt32();

						this.ConvertToBw = reader.ReadBoolean();
						this.FaintText = reader.ReadInt32();

                        this.Connector = new Connector(reader); 
						break;
				}
			}
			catch (Exception)
			{
				// Any exception during the read, from any version, discards the partly read values
				// and restores defaults with Enabled off.
				this.Enabled = false;

				this.Description = String.Empty;

				this.SplitBatch = false;
				this.SplitBatchField = String.Empty;

				this.DocumentSelection = Selection.All;
				this.DocumentsList = String.Empty;
				this.DocumentsField = String.Empty;

				this.ImageSelection = Selection.All;
				this.OfSize = false;
				this.ImageList = String.Empty;
				if (RegionInfo.CurrentRegion.IsMetric)
				{
					this.MinimumCm = new SizeF(20.0f, 28.0f);
					this.MaximumCm = new SizeF(23.0f, 32.0f);
				}
				else
				{
					this.MinimumCm = new SizeF(8 * 2.54f, 10 * 2.54f);
					this.MaximumCm = new SizeF(9 * 2.54f, 12 * 2.54f);
				}
				this.OfResolution = false;
				this.Resolution = 200;
				this.Rescale = false;
				this.Scale = 0;
				this.Quality = 82;

				this.ConvertToBw = false;
				this.FaintText = 1;

				// On failure the Connector is built from this fixed Guid, not from Guid.Empty as
				// in the field initialiser.
				this.Connector = new Connector(new Guid("{9AC3FD0C-5753-42fc-907A-587948AC9585}"));
			}
			// A version number with no matching case reads nothing more; only the five fields
			// reset above change, and the rest keep their earlier values.
			return this;
		}
		/// <summary>
		/// Example: ab"c becomes "ab"&lt;Quote&gt;"c", with each quote inside the text replaced by
		/// "&lt;Quote&gt;" and the whole value wrapped in quotes.
		/// </summary>
		private string Convert(string value)
		{
			return @"""" + value.Replace(@"""", @"""<Quote>""") + @"""";
		}
		public void Serialize(Serializer writer)
		{
			// The version number written here must match the newest case in Deserialize; changing
			// the field order or adding a field means adding a new version and a case for it
			// there.
			writer.Write(7);

			writer.Write(this.Enabled);

			writer.Write(this.Description);

			writer.Write(this.SplitBatch);
			writer.Write(this.SplitBatchField);

			writer.Write((int)this.DocumentSelection);
			writer.Write(this.DocumentsList);
			writer.Write(this.DocumentsField);


			writer.Write((int)this.ImageSelection);
			writer.Write(this.OfSize);
			writer.Write(this.ImageList);
			// Each SizeF is written as width then height, the order Deserialize passes them to the
			// SizeF constructor.
			writer.Write(this.MinimumCm.Width);
			writer.Write(this.MinimumCm.Height);
			writer.Write(this.MaximumCm.Width);
			writer.Write(this.MaximumCm.Height);
			writer.Write(this.OfResolution);
			writer.Write(this.Resolution);
			writer.Write(this.Rescale);
			writer.Write(this.Scale);
			writer.Write(this.Quality);

			writer.Write(this.ConvertToBw);
			writer.Write(this.FaintText);
			          
			// The Connector writes its own data last, which Deserialize reads by passing the same
			// reader to the Connector constructor.
			this.Connector.Serialize(writer);
		}
	}

	#endregion
}
