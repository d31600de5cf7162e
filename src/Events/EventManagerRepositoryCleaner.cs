/*
 * Creates a scene-independent object that holds a callback and runs it when the application quits,
 * so repository cleanup happens once at shutdown.
 */
using System;
using UnityEngine;

namespace Events
{
	public class EventManagerRepositoryCleaner : MonoBehaviour
	{
		private Action CleanupRepository;

		public static void CreateEventManagerRepositoryCleaner( Action CleanupRepository )
		{
			GameObject objRepositoryCleaner = new GameObject( "Repository Cleaner" );
			objRepositoryCleaner.AddComponent<EventManagerRepositoryCleaner>().CleanupRepository = CleanupRepository;

			// Without this the object would be destroyed on scene load and the quit callback would
			// never run.
			DontDestroyOnLoad( objRepositoryCleaner );
		}

		private void OnApplicationQuit()
		{
			// A null callback is accepted at creation and is skipped here.
			if( CleanupRepository != null )
				CleanupRepository();
		}
	}
}
