/*
 * Keeps one stat profile file per device in step between the app's persistent data folder and the
 * iCloud documents folder, written as either XML or protobuf. LoadProfiles merges the two folders,
 * taking the newer write time in each direction. It then loads this device's file into
 * StatsManager's active profile and the other devices' files into otherDeviceProfiles, and
 * PropigateChanges pushes the values into the game singletons. SaveProfile writes the active
 * profile locally and then copies it to the cloud, but only after a load has run. Document store
 * events pull in newer files from other devices, and every step appends a line to the log buffer.
 */
using UnityEngine;
using System;
using System.Text;
using System.Xml.Serialization;
using SerializableClasses;
using ProtoBuf;
using System.IO;
using System.Collections.Generic;

public class iCloudSyncManager : Singleton<iCloudSyncManager>
{
	// =================================================================================================
	// Member Variables		
	
	// Inspector
	public enum Serializer {XML, ProtoBuf}; 
	/// <summary>
	/// Persisted under the PlayerPrefs key "iCloud.useCloud" and combined with store availability
	/// in cloudAvailable, so turning it off disables every cloud path without touching the binding.
	/// </summary>
	public bool useCloud;
	/// <summary>
	/// Selects both the file extension and the serializer used to read and write. Files in the
	/// other format fail the extension filter in FindFilesInDirectory and are never seen.
	/// </summary>
	public Serializer serializer;
	public string xmlFileExtention = ".xml";
	public string protoBufFileExtention = ".alto";
	/// <summary>
	/// Replaced wholesale by LoadProfiles and patched entry by entry by OverwriteProfile when the
	/// store reports changes.
	/// </summary>
	public List<StatProfile> otherDeviceProfiles = new List<StatProfile>();
	/// <summary>
	/// Gates SaveProfile and the pause/quit autosaves, so a fresh, unloaded profile is never
	/// written over synced data.
	/// </summary>
	public bool profilesHaveBeenLoaded;
	public bool autoSync;
	public float timeoutDuration = 10f;
	[HideInInspector]
	public bool init;
	public bool downloadStarted;
	public bool downloadComplete;	
	
	private XmlSerializer xmlSerializer = new XmlSerializer(typeof(StatProfile));
	/// <summary>
	/// Reused across XML saves; Awake takes its underlying StringBuilder so SerializeToXML can
	/// clear it before each write.
	/// </summary>
	private Utf8StringWriter stringWriter = new Utf8StringWriter();
	private StringBuilder stringBuilder;
	/// <summary>
	/// The false argument disables the byte order mark, so the XML text is written without a BOM
	/// prefix.
	/// </summary>
	private System.Text.UTF8Encoding utf8WithoutBom = new System.Text.UTF8Encoding (false);
	private MySerializer protoSerializer = new MySerializer();	
	private string _thisDeviceFileName;	
	/// <summary>
	/// Only Awake clears this buffer; the log setter appends to it.
	/// </summary>
	public StringBuilder _log = new StringBuilder();
	
	
	//********************************************TESTING
	// a button for inspector
	[ButtonAttribute(typeof(iCloudSyncManager), "LoadProfiles")] 
	public bool loadProfiles; // it will be styled as button for inspector
	
	[ButtonAttribute(typeof(iCloudSyncManager), "SaveProfile")] 
	public bool saveProfile; 
	//********************************************
	
	// =================================================================================================
	// Properties

	public bool cloudAvailable
	{
		get
		{
			return iCloudBinding.documentStoreAvailable() && useCloud;
		}
	}
	
	public string extention
	{
		get
		{
			return serializer == Serializer.XML ? xmlFileExtention : protoBufFileExtention;
		}
	}
	
	private int filesDownloading
	{
		get
		{
			// Counts cloud files whose contents are not yet on the device. It returns 0 when the
			// cloud is unavailable, so LoadProfiles is never blocked in that case.
			if(cloudAvailable)
			{
				int filesDownloading = 0;
				
			   	string[] files = P31CloudFile.listAllFiles();
		    	for (int i = 0; i < files.Length; i++)
		    	{
					// FileInfo is used only to strip the directory, because isFileDownloaded is
					// given a bare file name.
					FileInfo f = new FileInfo(files[i]);
				    if(!iCloudBinding.isFileDownloaded(f.Name))
					{
						filesDownloading ++;
					}
		    	}
				
				return filesDownloading;
			}
			
			return 0;
		}
	}
	
	private string thisDeviceFileName
	{
		get
		{
			// Built once from the device model and id and then cached. The extension in it is
			// therefore fixed by the serializer setting at first use.
			if(string.IsNullOrEmpty(_thisDeviceFileName)) _thisDeviceFileName = GetFileName(SystemInfo.deviceModel, SystemInfo.deviceUniqueIdentifier);
			return _thisDeviceFileName;
		}
	}
	
	public string log
	{
		get
		{
			return _log.ToString();
		}
		// Assigning appends instead of replacing, so each "log = ..." in this class adds text and
		// reading returns the whole history.
		set
		{
			_log.Append(value);
		}
	}
	
	// =================================================================================================
	// MonoBehaviour Functions	
	public void Awake()
	{
		// On first run iCloud defaults to enabled before the stored value is read back.
		if(!PlayerPrefs.HasKey("iCloud.useCloud")) PlayerPrefs.SetInt("iCloud.useCloud", 1);
		useCloud = PlayerPrefs.GetInt("iCloud.useCloud") == 1;
		_log.Length = 0;
		// Keeps a handle on the writer's buffer so it can be emptied and read without creating a
		// new writer.
		stringBuilder = stringWriter.GetStringBuilder();
	}
	
	private void OnEnable()
	{
		// Listen to all the events so we can log what is happening
		CreateEventListeners(true);
	}
	
	private void OnDisable()
	{
		CreateEventListeners(false);
	}	
	

	// =================================================================================================
	// Public Functions	
	
	public void EnableCloud(bool enable)
	{
		useCloud = enable;
		// Persisted so the choice survives restarts, and Awake reads it back. Enabling also
		// triggers a load, so cloud files are merged at once.
		PlayerPrefs.SetInt("iCloud.useCloud", enable ? 1 : 0);
		if(enable) LoadProfiles();
	}
	
	public void Init()
	{
		// Runs only once until ClearProfiles resets init.
		if(!init)
		{		
			init = true;	
			if(iCloudBinding.documentStoreAvailable())
				log = "iCloud Document Store is available\n";
			else
				log = "iCloud Document Store is not available on this device\n";
			
			if(!useCloud) log = "Player has chosen to disable iCloud on this device\n\n";
			else log = "Player has not chosen to disable iCloud on this device \n\n";
			
			if(autoSync)
			{
				log = "Starting initial load...\n\n";
				LoadProfiles();
			}
		}
	}
	
	private void OnApplicationPause()
	{
		// Autosave is skipped until a load has happened, matching the guard inside SaveProfile.
		if(autoSync && profilesHaveBeenLoaded) SaveProfile();
	}
	
	private void OnApplicationQuit()
	{
		if(autoSync && profilesHaveBeenLoaded) SaveProfile();
	}
	
	
	public void SaveProfile() 
	{
		// Goal progress is copied into the profile first so the saved file includes it. This copy
		// happens even when the save below is aborted.
		Singleton<GoalManager>.Instance.SaveProgressToStatProfile();
		
		log = "========================\n";
		log = "Saving Profile\n\n";
		
		if(!profilesHaveBeenLoaded)
		{
			log = "No profiles have been loaded! Push aborted to prevent data loss \n\n";
			return;
		}
		
		StatProfile thisDevice = GetActiveProfile();

		SerializeAndSave(thisDevice);
		
		log = "\nSave Complete\n========================\n\n";
	}
	
	public StatProfile GetActiveProfile()
	{					
		// Stamps the live profile itself, so the returned object is the one StatsManager holds,
		// not a copy.
		StatsManager.Instance.statsProfile.timeStamp = System.DateTime.Now;
		StatsManager.Instance.statsProfile.deviceName = SystemInfo.deviceModel;
		StatsManager.Instance.statsProfile.deviceID = SystemInfo.deviceUniqueIdentifier;
		
		log = string.Format("Fetching active profile for this device: {0}\n", SystemInfo.deviceModel);

		return StatsManager.Instance.statsProfile;
	}
	
	public void SerializeAndSave(StatProfile activeProfile)
	{
		if(serializer == Serializer.XML)
		{
			string ser = SerializeToXML(activeProfile);
			// SerializeToXML signals failure with an empty string, so nothing is written in that
			// case.
			if(ser == string.Empty) return;
			
			if(!SaveStringToFile(Application.persistentDataPath, thisDeviceFileName, ser)) 
			{
				return;
			}
		}
		else
		{
			if(!SaveWithProtoBuf(Application.persistentDataPath, thisDeviceFileName, activeProfile)) 
			{
				return;
			}
		}
		
		
		// The cloud copy happens only after the local write succeeded. CopyFile carries the source
		// write time over, so the next merge sees both files as the same version.
		if(cloudAvailable)
		{
			log = "Copying local file to cloud...\n";
			CopyFile(Path.Combine(Application.persistentDataPath, thisDeviceFileName), Path.Combine(iCloudBinding.documentsDirectory(), thisDeviceFileName));
		}
		
	}
	
	

	public string SerializeToXML(StatProfile profile)
	{		
		log = string.Format("Serializing profile for {0} to XML string...\n", profile.deviceName);
		
		try
		{
			// Empties the shared buffer; without this each save would append a second XML document
			// after the previous one.
			stringBuilder.Length = 0;
			xmlSerializer.Serialize(stringWriter, profile);	
			return stringBuilder.ToString();
		}
		catch(Exception e)
		{
			log = string.Format("An error occured while trying to serialize profile to XML: {0}\n", e);  
			return string.Empty;
		}
	}	
	
	public bool SaveStringToFile(string directory, string filename, string content)
	{
		string path = Path.Combine(directory, filename);
		log = string.Format("Saving string to {0} file...\n", directory == Application.persistentDataPath ? "local" : "cloud");

		try
		{
			// The false argument overwrites instead of appending, so the file holds only the
			// latest profile.
			using(StreamWriter sw = new StreamWriter(path, false, utf8WithoutBom))
			{
				sw.Write(content);
				sw.Close();
			}
		}
		catch(IOException e)
		{
			log = string.Format("Unable to save file, data could be lost: {0}\n", e);
			return false;
		}
		catch(Exception e)
		{
			log = string.Format("Unable to save file, data could be lost: {0}\n", e);
			return false;
		}	
		
		return true;
	}
	
	public bool SaveWithProtoBuf(string directory, string filename, StatProfile profile)
	{		 
		string path = Path.Combine(directory, filename);
		
		log = string.Format("Serializing profile to {0} file...\n", directory == Application.persistentDataPath ? "local" : "cloud");
		
		try
		{
			using(FileStream fs = new FileStream(path, FileMode.OpenOrCreate))
			{	
				// OpenOrCreate does not truncate, so the stream is emptied first. Otherwise a
				// shorter new profile would leave trailing bytes from the old one.
				fs.SetLength(0);		
				protoSerializer.Serialize(fs, profile);				
			}
		}
		catch(IOException e)
		{
			log = string.Format("Unable to save file, data could be lost: {0}\n", e);
			return false;
		}
		catch(Exception e)
		{
			log = string.Format("Unable to save file, data could be lost: {0}\n", e);
			return false;
		}
		
		return true;
	}
	
	
	// =================================================================================================
	// Loading	

	public void LoadProfiles()
	{
		// Runs when no cloud files are pending, or when nothing has been loaded yet. The first
		// load therefore proceeds even while downloads are in progress.
		if(filesDownloading == 0 || !profilesHaveBeenLoaded)
		{
			log = "========== Loading Profiles ==========\n\n";
			int newFiles = 0;

			if(!profilesHaveBeenLoaded)
			{
				log = "No profiles loaded, ";

				// The newFiles count from this call is overwritten by the second GetMergedFiles
				// call below.
				List<FileInfo> thisProfileFiles = GetMergedFiles(true, out newFiles);
				
				List<StatProfile> activeProfiles = Deserialize(thisProfileFiles);
				if(activeProfiles.Count == 1)
				{
					// use this profile
					StatsManager.Instance.statsProfile = activeProfiles[0];
					log = "Profile for this device made active... \n";
				}
				else if(activeProfiles.Count > 1)
				{
					// more than one profile for this device - extract to list
					StatsManager.Instance.statsProfile = activeProfiles[0];
					log = "More than one profile for this device found, making first active... \n";
				}
				else
				{
					// no profiles for this device
					log = "No profile for this device found, creating new... \n";
					// With no saved file, a fresh profile is keyed by this device's model and id
					// and is written on the next save.
					StatsManager.Instance.statsProfile = new StatProfile(SystemInfo.deviceModel, SystemInfo.deviceUniqueIdentifier);
				}	
				log = "\n";
			}	
			
			List<FileInfo> otherProfileFiles = GetMergedFiles(false, out newFiles);
			
			// On reloads, if the merge copied nothing new, deserialising is skipped and
			// otherDeviceProfiles keeps its earlier contents.
			if(otherProfileFiles.Count > 0 && profilesHaveBeenLoaded && newFiles == 0)
			{
				log = "No profiles newer than stored locally, aborting load... \n";
			}
			else if(otherProfileFiles.Count > 0)
			{
				otherDeviceProfiles = Deserialize(otherProfileFiles);	
				log = string.Format("Added {0} profiles to game\n", otherDeviceProfiles.Count);		
			}
			
			// Assigned on every load, including when the load was skipped, so the active profile
			// always references the current list.
			StatsManager.Instance.statsProfile.referenceProfiles = otherDeviceProfiles;			

			// Set before propagation so later saves and autosaves are allowed.
			profilesHaveBeenLoaded = true;	

			PropigateChanges();
			
			log = "\n========== Load Complete ==========\n\n";
		}
		else
		{
			log = "Downloading files, try again later...\n";
		}
	}
	
	public void PropigateChanges()
	{
		log = "Propigating profile changes into game\n\n";
		
		// The profile stores these flags as integers, with 1 meaning true.
		Singleton<Player>.Instance.wingsuitAvailable = Singleton<StatsManager>.Instance.statsProfile.wingsuit == 1;
		Singleton<TutorialManager>.Instance.tutorialComplete = Singleton<StatsManager>.Instance.statsProfile.tutorialComplete == 1;	
		log = string.Format("Loading goal progress - level: {0}, {1}, {2}, {3}\n\n", 
			Singleton<StatsManager>.Instance.statsProfile.currentGoalLevel, 
			Singleton<StatsManager>.Instance.statsProfile.goal1Progress,
			Singleton<StatsManager>.Instance.statsProfile.goal2Progress,
			Singleton<StatsManager>.Instance.statsProfile.goal3Progress);		
		Singleton<GoalManager>.Instance.LoadProgressFromStatProfile();

		// need to do this to create best distance time to act as per threhold
		if(Singleton<WaypointManager>.Instance != null) Singleton<WaypointManager>.Instance.CreateBestDistanceWaypoint();
	}
	
	
	// =================================================================================================	
	// Download and Sync
	
	public List<FileInfo> GetMergedFiles(bool forThisDevice, out int newFiles)
	{
		// Without the cloud no merge happens and newFiles stays 0. For reloads that counts as
		// nothing new.
		newFiles = 0;
		List<FileInfo> currentFileList = FindFilesInDirectory(Application.persistentDataPath, forThisDevice);
		
		if(cloudAvailable)
		{		
			List<FileInfo> cloudFiles = FindFilesInDirectory(iCloudBinding.documentsDirectory(), forThisDevice);
			
			// compare both
			currentFileList = MergeFileList(currentFileList, cloudFiles, out newFiles);		
		}
		
		return currentFileList;
	}		
	
	public List<FileInfo> FindFilesInDirectory(string directory, bool forThisDevice)
	{
		log = string.Format("Searching {1} files for {0}: ", forThisDevice ? "this device" : "other devices",  directory == Application.persistentDataPath ? "local" : "cloud");
		List<FileInfo> foundFiles = new List<FileInfo>();
		
		// Only the top level of the directory is listed; subfolders are not searched.
		string[] files = Directory.GetFiles(directory);
    	for (int i = 0; i < files.Length; i++)
    	{
		    FileInfo f = new FileInfo(files[i]);
		    // FileInfo.Extension includes the leading dot, matching values such as ".xml" and
		    // ".alto".
		    if(f.Extension == extention)
			{
				if(forThisDevice && f.Name == thisDeviceFileName)
				{
					foundFiles.Add(f);
				}
				else if(!forThisDevice && f.Name != thisDeviceFileName && !IsDownloadingCloudFile(directory, f.Name))
				{
					foundFiles.Add(f);
				}
			}
    	} 
		log = string.Format("found {0}\n", foundFiles.Count);
		return foundFiles;
	}
	
	/// <summary>
	/// Two-pass merge. Example: local has a (10:00) and cloud has a (11:00) and b. Pass one copies
	/// cloud a over local a and swaps in the cloud entry, then copies b and adds it, so newFiles is
	/// 2. In pass two both entries point at cloud files and compare with themselves, so nothing is
	/// copied back. The returned list can therefore hold cloud paths.
	/// </summary>
	public List<FileInfo> MergeFileList(List<FileInfo> localFiles, List<FileInfo> cloudFiles, out int newFiles)
	{		
		newFiles = 0;
		log = string.Format("Comparing {0} local files with {1} cloud files: \n", localFiles.Count, cloudFiles.Count);
		
		foreach(FileInfo cloudFile in cloudFiles)
		{
			bool found = false;
			for(int i = 0; i < localFiles.Count; i++)
			{
				if(cloudFile.Name == localFiles[i].Name)
				{
					found = true;
					// Strictly newer only; equal times, as left by CopyFile, mean the copies
					// already match.
					if(File.GetLastWriteTime(cloudFile.FullName) > File.GetLastWriteTime(localFiles[i].FullName))
					{
						log = string.Format("A newer version of '{0}' exists in cloud folder, copying to local \n", cloudFile.Name);
						if(CopyFile(cloudFile.FullName, Path.Combine(Application.persistentDataPath, cloudFile.Name)))
						{
							// Only after a successful copy is the entry replaced and counted. A
							// failed copy keeps the local entry.
							localFiles[i] = cloudFile;
							newFiles ++;
						}
					}
				}
			}
			if(!found)
			{
				log = string.Format("File '{0}' found in cloud folder but not local, copying to local \n", cloudFile.Name);
				if(CopyFile(cloudFile.FullName, Path.Combine(Application.persistentDataPath, cloudFile.Name)))
				{
					localFiles.Add(cloudFile);
					newFiles ++;
				}
			}
		}
		
		foreach(FileInfo localFile in localFiles)
		{
			bool found = false;
			for(int i = 0; i < cloudFiles.Count; i++)
			{
				if(localFile.Name == cloudFiles[i].Name)
				{
					found = true;
					// Local files newer than their cloud copy, such as a fresh save made while the
					// cloud copy failed, are pushed back up. The copy result is not checked here.
					if(File.GetLastWriteTime(localFile.FullName) > File.GetLastWriteTime(cloudFiles[i].FullName))
					{
						log = string.Format("A newer version of '{0}' exists in local folder, copying to cloud \n", localFile.Name);
						CopyFile(localFile.FullName, Path.Combine(iCloudBinding.documentsDirectory(), localFile.Name));
					}
				}
			}
			if(!found)
			{
				log = string.Format("File '{0}' found in local folder but not cloud, copying to cloud \n", localFile.Name);		
				CopyFile(localFile.FullName, Path.Combine(iCloudBinding.documentsDirectory(), localFile.Name));
			}
		}
		
		return localFiles;
	}
	
	// =================================================================================================	
	// Deserialisation
	
	public List<StatProfile> Deserialize(List<FileInfo> fileList)
	{
		List<StatProfile> profiles = new List<StatProfile>();
		for(int i = 0; i < fileList.Count; i ++)
		{
			// Each file is read with the currently selected format.
			StatProfile profile = serializer == Serializer.XML ? DeserializeXML(fileList[i]) : DeserializeWithProtoBuf(fileList[i]);
			
			// A null result leaves the file in place for a later load.
			if(profile == null)
			{
				log = "Extracted profile was null - could be still downloading\n";
				continue;
			}
			else if(string.IsNullOrEmpty(profile.deviceName) && profile.metersTravelled == 0)
			{
				log = "Extracted profile was empty, deleting file\n";
				File.Delete(fileList[i].FullName);
			}
			else
			{
				profiles.Add(profile);
			}
		}
		return profiles;
	}
	
	/// <summary>
	/// Single-path overload used by the document store handler, dispatching on the serializer
	/// setting.
	/// </summary>
	public StatProfile Deserialize(string filePath)
	{
		FileInfo file = new FileInfo(filePath);
		if(serializer == Serializer.XML)
		{
			return DeserializeXML(file);
		}
		else
		{
			return DeserializeWithProtoBuf(file);
		}
	}
	
	public StatProfile DeserializeXML(FileInfo file)
	{		
		log = "Deserialising XML file... \n";
		StatProfile extractedProfile = null;
		if (File.Exists(file.FullName)) 
        {					
			try
			{
				using(FileStream fs = new FileStream(file.FullName, FileMode.Open))
				{
					// If the cast yields null, the deviceName access below throws, is caught, and
					// the method returns null.
					extractedProfile = xmlSerializer.Deserialize(fs) as StatProfile;
					fs.Close();
					log = string.Format("Extracted profile for \"{0}\" \n", extractedProfile.deviceName);
				}
			}
			catch(IOException e)
			{
				log = string.Format("Error extracting profile: {0}\n", e); 
			}
			catch(Exception e)
			{
				log = string.Format("Error extracting profile: {0}\n", e); 
			}
        }
		else 
		{
			log = string.Format("File {0} not found \n", file.FullName);
		}
		return extractedProfile;
	}
	
	public StatProfile DeserializeWithProtoBuf(FileInfo file)
	{
		log = "Deserialising ProtoBuf file... \n";
		StatProfile extractedProfile = null;
		// Unlike the XML path, this also skips cloud files still downloading. That case is logged
		// as "not found" as well.
		if (File.Exists(file.FullName) && !IsDownloadingCloudFile(file.FullName)) 
        {					
			try
			{
				using(FileStream fs = new FileStream(file.FullName, FileMode.Open))
				{
					extractedProfile = protoSerializer.Deserialize(fs, null, typeof(StatProfile)) as StatProfile;
					log = string.Format("Extracted profile for \"{0}\" \n", extractedProfile.deviceName);
				}
			}
			catch(Exception e)
			{
				log = string.Format("Error extracting profile: {0}\n", e); 
			}
        }
		else 
		{
			log = string.Format("File {0} not found \n", file.FullName);
		}
		return extractedProfile;
	}
	
	
	
	// =================================================================================================
	// Utility
	
	// returns true if new file should be downloaded, overrides old
	private bool FileIsNew(iCloudManager.iCloudDocument file)
	{	
		// A changed cloud file counts as new when there is no local copy, or when the cloud copy's
		// write time is later than the local one.
		bool result = false;			
					
		// Used to only check if local file exists, now checks event with that is most up to date		
		string filePathLocal = Path.Combine(Application.persistentDataPath, file.filename);
		string filePathCloud = Path.Combine(iCloudBinding.documentsDirectory(), file.filename);			

		bool fileFound = File.Exists(filePathLocal);
		if(!fileFound) 
		{		
			log = "file not found locally \n";
			result = true;
		}
		else
		{
			if(File.GetLastWriteTime(filePathCloud) > File.GetLastWriteTime(filePathLocal))
			{
				result = true;
			}
			else
			{
				result = false;
			}
		}
				
		return result;
	}
	
	private void OverwriteProfile(StatProfile profile)
	{
		log = string.Format("Overwriting profile for {0}: ", profile.deviceName);
		bool matchFound = false;
		// Every entry with the same deviceID is replaced; if none match, the profile is appended.
		for(int i = 0; i < otherDeviceProfiles.Count; i++)
		{
			if(otherDeviceProfiles[i].deviceID == profile.deviceID)
			{
				matchFound = true;
				otherDeviceProfiles[i] = profile;
				log = "Done\n";
			}
		}
		if(!matchFound)
		{
			log = "No match found - adding to list\n";
			otherDeviceProfiles.Add(profile);
		}
	}
	
	private bool CopyFile(string source, string destination)
	{		
		bool fileCopied = false;
		// Fails without throwing when the source is missing or is a cloud file not yet downloaded.
		if(!File.Exists(source) || IsDownloadingCloudFile(source))
		{
			log = string.Format("Source file does not exist or is still downloading: \n{0}\n", source);
			return false;
		}
		
		// Read before copying and restored afterwards, so the copy keeps the source's write time.
		// Without this the copy would look newer and be copied back on the next merge.
		DateTime lastWriteTime = File.GetLastWriteTime(source);
		
		try
		{
			// The true argument overwrites an existing destination.
			File.Copy(source, destination, true);
			File.SetLastWriteTime(destination, lastWriteTime);
			fileCopied = true;
		}
		catch(Exception e)
		{
			log = string.Format("Could not copy file from: \n{0} \nto: \n{1}\ndue to the following exception: {2}", 
								 source, destination, e.ToString());
		}
		return fileCopied;
	}
	
	public void DeleteFiles(bool local = false)
	{	
		log = "*** Deleting files... \n";
		// Stays empty when the cloud is unavailable, which gives the "No files were found"
		// message.
		string[] files = new string[0];
		
		if(local)
		{
			// Removes every file in the persistent data folder, not only profile files.
			files = Directory.GetFiles(Application.persistentDataPath);
		}
		else
		{
			if(cloudAvailable)
			{
				files = P31CloudFile.listAllFiles();
			}
		}

    	for (int i = 0; i < files.Length; i++)
    	{
			File.Delete(files[i]);	
    	}		
		if(files.Length > 0)
		{
			log = string.Format("Deleted {0} files \n\n", files.Length);
		}
		else
		{
			log = "No files were found\n\n";
		}
	}

	public int CountFiles()
	{
		// Counts every file in both folders, whatever the extension.
		int amount = Directory.GetFiles(Application.persistentDataPath).Length;
		if(cloudAvailable)
		{
			amount += P31CloudFile.listAllFiles().Length;
		}
		return amount;
	}

	private bool IsDownloadingCloudFile(string path)
	{
		string directory = Path.GetDirectoryName(path);
		string name = Path.GetFileName(path);
		
		return IsDownloadingCloudFile(directory, name);
	}
	
	private bool IsDownloadingCloudFile(string directory, string name)
	{
		// Only paths in the cloud documents directory can be downloading, and the check is a plain
		// string comparison with that directory.
		if(directory == iCloudBinding.documentsDirectory() && !iCloudBinding.isFileDownloaded(name)) 
		{
			return true;
		}
		return false;		
	}
	
	public void ClearProfiles()
	{
		// Resets to a blank profile and reruns Init. With autoSync on, this reloads from disk
		// straight away.
		StatsManager.Instance.statsProfile = new StatProfile();
		otherDeviceProfiles.Clear();
		profilesHaveBeenLoaded = false;
		init = false;
		Init();
	}
	
	public string GetFormattedFileList(bool local = false)
	{
		string listing = string.Empty;
		string[] fileList = new string[0];
		
		if(local)
		{
			fileList = Directory.GetFiles(Application.persistentDataPath);
		}
		else
		{
			if(cloudAvailable)
			{
				fileList = P31CloudFile.listAllFiles();
			}
			else
			{
				return "iCloud is not available\n\n";
			}
		}
		
    	for (int i = 0; i < fileList.Length; i++)
    	{
		    FileInfo f = new FileInfo(fileList[i]);
			int length = f.Name.Length;
			// The marker flags cloud files not yet downloaded and counts toward the column width.
			if(!local && cloudAvailable)
			{
				if(!iCloudBinding.isFileDownloaded(f.Name)) 
				{
					listing += "*** ";
					length += 4;
				}
			}
			listing += f.Name;
			// Pads names to 30 characters so the dates line up. Example: a 12-character name with
			// the marker has length 16, so 14 spaces follow. Names of 30 or more characters get no
			// padding.
			for(int s = 0; s < 30-length; s++)
			{
				listing += " ";
			}
		    listing += File.GetLastWriteTime(f.FullName).ToString() + "\n";
    	} 
		if(fileList.Length > 0)
		{
			return listing;
		}
		else
		{
			return "No files found\n\n";
		}
	}
	
	public string GetFileName(string deviceName, string deviceID)
	{
		// Produces sanitised model + "_" + five hash characters + extension. Two devices of the
		// same model get different names because of the hashed id.
		return string.Join(string.Empty, new string[]{ MakeValidFileName(deviceName), "_", GetHash(deviceID), extention});
	}
	
	private static string MakeValidFileName( string name )
	{
	    string invalidChars = System.Text.RegularExpressions.Regex.Escape( new string( System.IO.Path.GetInvalidFileNameChars() ) );
	    // The first alternative matches a run of invalid characters followed by dots at the end of
	    // the name. The second matches any run of invalid characters. Each match becomes one
	    // underscore.
	    string invalidRegStr = string.Format( @"([{0}]*\.+$)|([{0}]+)", invalidChars );
	    return System.Text.RegularExpressions.Regex.Replace( name, invalidRegStr, "_" );
	}
	
	public string GetHash(string st)
	{
		System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
		byte[] bytes = System.Text.Encoding.ASCII.GetBytes(st);
		byte[] hash = md5.ComputeHash(bytes);
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < hash.Length; i++)
		{
			sb.Append(hash[i].ToString("X2"));
		}
		// The MD5 of the id's ASCII bytes is written as uppercase hex (two characters per byte)
		// and cut to its first five characters.
		return sb.ToString().Substring(0, 5);
	}

	// =================================================================================================
	// Event Listeners
	
	public void CreateEventListeners(bool create)
	{
		// Subscribed in OnEnable and removed in OnDisable, so repeated enables do not stack
		// duplicate handlers.
		if(create)
		{
			iCloudManager.ubiquityIdentityDidChangeEvent += ubiquityIdentityDidChangeEvent;
			iCloudManager.entitlementsMissingEvent += entitlementsMissingEvent;
			iCloudManager.documentStoreUpdatedEvent += documentStoreUpdatedEvent;
		}
		else
		{
			iCloudManager.ubiquityIdentityDidChangeEvent -= ubiquityIdentityDidChangeEvent;
			iCloudManager.entitlementsMissingEvent -= entitlementsMissingEvent;
			iCloudManager.documentStoreUpdatedEvent -= documentStoreUpdatedEvent;
		}
	}
		
	private void ubiquityIdentityDidChangeEvent()
	{
        log = "Ubiquity Identity Changed\n\n";
	}
	
	private void entitlementsMissingEvent()
	{
        log = "Entitlements Missing\n\n";
	}
	
	// Use this if you need to know if documents were changed on iCloud in the background
	private void documentStoreUpdatedEvent( List<iCloudManager.iCloudDocument> changedFiles )
	{			
		log = "Document Store Updated: ";
		
		if(autoSync && useCloud)
		{		
	        log = "Checking for new files...";
			bool newFilesFound = false;
	        for( int i = 0; i < changedFiles.Count; i++ )
	        {
				// Skips the entry named "Documents" and any file whose contents have not arrived
				// yet.
				if(changedFiles[i].filename != "Documents" && changedFiles[i].isDownloaded)
				{					
					if(FileIsNew(changedFiles[i]))
					{
						// This device's own file is not applied from the event. Only LoadProfiles
						// merges it, so the live profile is not replaced mid-session.
						if(changedFiles[i].filename == thisDeviceFileName)
						{
							log = string.Format("\nEXCEPTION: Updated file {0} is for this device. Needs to be merged in! Aborting. \n", 
									changedFiles[i].filename);
							continue;
						}
						
						newFilesFound = true;
						log = string.Format("\nUpdated file {0} is new, saving to local folder\n", changedFiles[i].filename);
						
						string source = Path.Combine(iCloudBinding.documentsDirectory(), changedFiles[i].filename);
						string destination = Path.Combine(Application.persistentDataPath, changedFiles[i].filename);
				
						CopyFile(source, destination);
						
						// Read from the cloud path, not from the local copy, so the profile still
						// loads if the copy above failed.
						StatProfile newProfile = Deserialize(source);
						if(newProfile != null)
						{
							OverwriteProfile(newProfile);
						}
					}
				}
	        }
			if(newFilesFound)
			{
				log = "\n";
				// Game state is refreshed only when at least one other-device file was taken.
				PropigateChanges();	
			}
			else
			{
				log = " None found\n\n";
			}		
		}
		else
		{
			log = "Player has disabled iCloud. Doing nothing. \n\n";
		}
	}

	public void DownloadTimeOut()
	{
		// Clears the flag and retries the load. If profiles are loaded and cloud files are still
		// pending, LoadProfiles just logs "try again later".
		downloadStarted = false;
		LoadProfiles();
	}
}
