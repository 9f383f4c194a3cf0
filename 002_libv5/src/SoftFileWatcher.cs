using System;
using System.IO;
using System.Collections.Generic;

namespace Snippets
{
	//! Performs some operations when a file is modified
	/*!
		This class is intended to take periodic checks to a set of files, so you
		can perform one or more actions when one of them gets modified.
		You just need to make a call to "addWatch" to set a file to watch. Then
		there will be periodic checks on the file to check out if it has been modified,
		then a call to the "callOnFileChanged" Action will be invoked. The watcher instance
		ID is used to remove the watchers once you are done monitoring that concrete file, 
		through the call to "removeWatch".
	*/
	public class SoftFileWatcher
	{
		//! Information for each watched file
		private class WatchedFileInfo
		{
			public string fileName;

			//! ID of the class or service watching that file. Inteded to add or remove watches without the need to reset the entire watcher list.
			public string watchRegistrant;

			//! Method to call when the file changes.
			public Action action;

			public DateTime lastNotifiedModificationTimestamp;
		}

		//! Time of the last check, in miliseconds.
		int lastTickChecked;
		
		//! Time between checks, in miliseconds.
		int periodInMilis;

		//! List of watched files
		List<WatchedFileInfo> watchedFiles = new List<WatchedFileInfo>();

		//! File Input Output service instance, to get the modification dates.
		IFileIO fileIO;

		//! Start with the watcher active, the default.
		private bool enabled = true;

		//! Create a watcher instance with the loop period in miliseconds.
		public SoftFileWatcher(int periodInMilis)
		{
			this.periodInMilis = periodInMilis;
			fileIO = ServiceManager.GetService<IFileIO>(true);
		}

		//! Enables the watcher.
		public void enable()
		{
			enabled = true;
		}

		//! Disable the watcher. The class won't do any watching.
		public void disable()
		{
			enabled = false;
		}

		//! Adds a file to be checked periodically.
		//! \param callOnFileChanged Method to be invoked when the file is modified.
		public void addWatch(string fileName, string watcherID, Action callOnFileChanged)
		{
			WatchedFileInfo wfi = new WatchedFileInfo();

			wfi.fileName = fileName;
			wfi.watchRegistrant = watcherID;
			wfi.action = callOnFileChanged;
			wfi.lastNotifiedModificationTimestamp = fileIO.getFileTimestamp(fileName);

			watchedFiles.Add(wfi);
		}

		//! Removes a watch on a file, based on the file name and its ID.
		public void removeWatch(string fileName, string watcherID)
		{
			WatchedFileInfo w = searchWatchedFile(fileName, watcherID);
			if(w != null)
			{
				watchedFiles.Remove(w);
			}
		}

		//! Search for an existing watched file. The watcher ID is optional.
		private WatchedFileInfo searchWatchedFile(string fileName, string watcherID = null)
		{
			for(int i = 0; i < watchedFiles.Count; i++)
			{
				if(watchedFiles[i].fileName == fileName)
					if(watcherID == null || watchedFiles[i].watchRegistrant == watcherID)
						return watchedFiles[i];
			}

			// Found no file.
			return null;
		}

		//! Checks for elapsed seconds and invokes the checkWatchedFiles
		/*!
			totalMilis should be the application total running time (except 
			it should stop when the application pauses). Periodically calls 
			checkWatchedFiles.
		*/
		public void update(int totalMilis)
		{
			if(!enabled)
				return;

			if(totalMilis > lastTickChecked + periodInMilis)
			{
				lastTickChecked = totalMilis;
				checkWatchedFiles();
			}
		}

		//! Checks the watched files modification state against the one stored in the list.
		private void checkWatchedFiles()
		{
			for(int i = 0; i < watchedFiles.Count; i++)
			{
				DateTime dt = fileIO.getFileTimestamp (watchedFiles[i].fileName);
				if(dt.Ticks > watchedFiles[i].lastNotifiedModificationTimestamp.Ticks)
				{
					watchedFiles[i].lastNotifiedModificationTimestamp = dt;
					watchedFiles[i].action();
				}
			}
		}
	}
}
