/*
 * Lists Zune playlist files (.zpl) in the Playlists folder under My Music, reads their songs, and
 * opens playlists or songs. Names and song fields are joined with NetworkHandlerCommon.DELIMITER
 * into flat strings, and the item count comes back through an out parameter. Song attributes are
 * found by plain text search rather than an XML parser. GetPlaylistPath builds the same path for
 * reading and opening a playlist.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using TeldaVikClient.Utilities;

namespace TeldaVik
{
	class ZuneHandler
	{
		/// <summary>
		/// Each name loses its extension and directory, so A.zpl and B.zpl give "A" + DELIMITER +
		/// "B" with total 2. On an exception it shows an error box and returns whatever was built
		/// so far.
		/// </summary>
		public static string ZuneGetPlalists(out int total)
		{
			total = 0;
			string returnValue = "";

			try
			{
				//expecting playlists to be in \Music\Playlists
				foreach (string file in Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.MyMusic) + "\\Playlists", "*.zpl"))
				{
					total++;
					string fileName = CommandHandler.RemoveExtension(file);
					// The first name goes in without a leading delimiter.
					if (returnValue.Equals(""))
					{
						returnValue = CommandHandler.ExtractFileOrDirectoryName(fileName);
					}
					else
					{
						returnValue = returnValue + NetworkHandlerCommon.DELIMITER + CommandHandler.ExtractFileOrDirectoryName(fileName);
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("The app requires that playlists are saved in My Music folder.\n" + ex.Message, "PC Remote Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return returnValue;
		}

		/// <summary>
		/// Every &lt;media .../&gt; element after &lt;body&gt; becomes a six-field song record. A
		/// missing file gives an empty string and total 0.
		/// </summary>
		public static string ZuneGetPlaylistSongs(string playlistName, out int total)
		{
			total = 0;
			string returnValue = "";
			string playlistPath = GetPlaylistPath(playlistName);

			if (File.Exists(playlistPath))
			{
				StreamReader sr = new StreamReader(playlistPath);
				string content = sr.ReadToEnd();

				int itemSearchStartIndex = content.IndexOf("<body>");
				if (itemSearchStartIndex > 0)
				{
					itemSearchStartIndex = content.IndexOf("<media", itemSearchStartIndex);
					while (itemSearchStartIndex > 0)
					{
						// Moving past "<media" makes both the "/>" search and the next "<media"
						// search start after this element's tag.
						itemSearchStartIndex += "<media".Length;
						int itemSearchEndIndex = content.IndexOf("/>", itemSearchStartIndex);

						if (!returnValue.Equals(""))
						{
							returnValue = returnValue + NetworkHandlerCommon.DELIMITER;
						}

						// The substring holds only the element's attributes, between "<media" and
						// "/>".
						returnValue += ParseZuneSongXml(content.Substring(itemSearchStartIndex, itemSearchEndIndex - itemSearchStartIndex));

						//last
						itemSearchStartIndex = content.IndexOf("<media", itemSearchStartIndex);
						total++;
					}
				}
				sr.Close();
			}
			return returnValue;
		}

		public static void ZuneOpenPlaylist(string playlistName)
		{
			System.Diagnostics.Process.Start(GetPlaylistPath(playlistName));
		}

		public static void ZuneOpenSong(string filePath)
		{
			string params_str = "";
			try	
			{
				// Stripping quotes lets the path be wrapped in exactly one pair. A path starting
				// with zunemp, in any case, goes in a -link argument instead.
				filePath = filePath.Replace("\"", "");
				if (filePath.ToLower().StartsWith("zunemp"))
				{
					params_str = String.Format(" -link:\"{0}\"", filePath);
				}
				else
				{
					params_str = String.Format("\"{0}\"", filePath);
				}
				System.Diagnostics.Process.Start("zune.exe", params_str);
			}
			catch (Exception)
			{
				// If starting zune.exe by name fails, the full path from the registry is tried
				// with the same arguments.
				System.Diagnostics.Process.Start(GetZuneInstallationDirectory() + "\\zune.exe", params_str);
			}
		}

		private static string ParseTag(string song, string tag)
		{
			// The tag includes its opening quote, so tag src=" on src="x.mp3" gives x.mp3. A
			// missing tag gives an empty string.
			int startIndex = song.IndexOf(tag);
			if (startIndex == -1)
			{
				return "";
			}
			startIndex += tag.Length;
			int lastIndex = song.IndexOf("\"", startIndex);
			return song.Substring(startIndex, lastIndex - startIndex);
		}

		//returns track's title, source(zune link), artist, duration, album's name and album's artist
		private static string ParseZuneSongXml(string str)
		{
			// Each of the six fields is always written in a fixed order, so a missing attribute
			// leaves an empty field and the positions stay the same.
			string returnValue = "";
			returnValue += ParseTag(str, "trackTitle=\"");
			returnValue = returnValue + NetworkHandlerCommon.DELIMITER;
			returnValue += ParseTag(str, "src=\"");
			returnValue = returnValue + NetworkHandlerCommon.DELIMITER;
			returnValue += ParseTag(str, "trackArtist=\"");
			returnValue = returnValue + NetworkHandlerCommon.DELIMITER;
			returnValue += ParseTag(str, "duration=\"");
			returnValue = returnValue + NetworkHandlerCommon.DELIMITER;
			returnValue += ParseTag(str, "albumTitle=\"");
			returnValue = returnValue + NetworkHandlerCommon.DELIMITER;
			returnValue += ParseTag(str, "albumArtist=\"");
			return returnValue;
		}

		private static string GetPlaylistPath(string playlistName)
		{
			return Environment.GetFolderPath(Environment.SpecialFolder.MyMusic) +  "\\Playlists\\" + playlistName + ".zpl";
		}

		private static string GetZuneInstallationDirectory()
		{
			string zunePath = "";
			RegistryKey resourceKey = Registry.ClassesRoot.OpenSubKey(@"Applications\zune.exe\DefaultIcon", RegistryKeyPermissionCheck.ReadSubTree);
			zunePath = resourceKey.GetValue("", null).ToString();
			// The DefaultIcon value lies inside the install folder, so the text before
			// \ZuneShellResources, found case-insensitively, is taken as that folder.
			zunePath = zunePath.Substring(0, zunePath.IndexOf("\\ZuneShellResources", StringComparison.InvariantCultureIgnoreCase));
			resourceKey.Close();
			return zunePath;
		}


	}
}
