using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

/**
 * Handles serialization of files using XMLSerializer.
 */
public class XmlSerializer {
	public XmlSerializer() {}

	/// <summary>
	/// Returns true once the data is written; false when Serialize throws, after the file has
	/// already been truncated.
	/// </summary>
	public static bool Serialize<T>(T data, string path) {
		// make sure file exists
		if ( !File.Exists(path) ) {
			File.Create(path).Dispose();
		}

		// create an instance of the XML serializer
		System.Xml.Serialization.XmlSerializer serializer =
			new System.Xml.Serialization.XmlSerializer(typeof(T));

		// get handle to stream and create stream writer
		FileStream stream =
			File.Exists(path) ? new FileStream(path, FileMode.Truncate) : File.Create(path);

		using ( stream ) {
			stream.Flush(); // flush to clear out state from open

			TextWriter writer = new StreamWriter(stream);
			writer.Flush(); // flush to clear out old data

			// try to serialize
			if( serializer != null && writer != null ) {
				try {
					serializer.Serialize(writer, data);
				} catch ( Exception e ) {
					// should log, but may not be enough space
					return false;
				}
				return true;
			} else {
				// something went wrong
				writer.Close();
				stream.Close();
			}
		}
		return false;
	}

	/// <summary>
	/// A missing file or any read or parse error returns default(T), which is null for classes.
	/// </summary>
	public static T Deserialize<T>(string path) {
		// make sure file exists
		if ( !File.Exists(path) ) {
			return default(T);
		}

		// create an instance of the XML serializer
		System.Xml.Serialization.XmlSerializer serializer =
			new System.Xml.Serialization.XmlSerializer(typeof(T));

		FileStream stream = new FileStream(path, FileMode.Open);

		using ( stream ) {
			stream.Flush(); // flush to clear out state from open

			TextReader reader = new StreamReader(stream);

			if ( serializer != null && reader != null ) {
				try {
					XmlReaderSettings settings = new XmlReaderSettings();
					// DTDs are prohibited and there is no resolver, so external entities are never
					// fetched.
					settings.DtdProcessing = DtdProcessing.Prohibit;
					settings.XmlResolver = null;
					return (T)serializer.Deserialize(XmlReader.Create(reader, settings));
				} catch ( Exception e ) {
					// should log, can't afford
				}
			}
			reader.Close();
			stream.Close();
		}
		return default(T);
	}
}
