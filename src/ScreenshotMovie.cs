/*
 * Records play as a numbered PNG sequence. Enabling it sets antialiasing and locks game time to
 * the chosen frame rate, then picks and prepares an output folder. While autoCapture is on, each
 * Update saves one frame into that folder. Disabling it hands the frame-rate and antialiasing
 * settings back to GraphicsManager. ScreenShot writes single stills to a fixed folder of its own.
 */
using UnityEngine;

public class ScreenshotMovie : Singleton<ScreenshotMovie> {

	public string rootFolder = "CaptureOutput";
	public bool autoFolders;
	public string subFolder;
	
	public int frameRate = 25;
	
	public int sizeMultiplier = 1;
	
	public int recordAA = 8;
	
	public bool autoCapture;
	
	string useFolder;
	
	[Button(typeof(ScreenshotMovie), "ScreenShot")]
	public bool takeScreenShot;
	
	void OnEnable () {
		QualitySettings.antiAliasing = recordAA;
		
		Application.targetFrameRate = frameRate;
		
		// Game time then steps exactly 1/frameRate per frame however long rendering takes, so 25
		// saved frames always cover one second of play.
		Time.captureFramerate = frameRate;
		
		useFolder = rootFolder;
		
		if(autoFolders){
			int folderCounter = 1;
			// Tries rootFolder itself first, then Movie_0001, Movie_0002 and so on; with
			// rootFolder and Movie_0001 taken, Movie_0002 is used.
			while(System.IO.Directory.Exists(useFolder)){
				useFolder = string.Format("{0}/{1}_{2:D04}", rootFolder, "Movie", folderCounter);
				folderCounter++;
			}
		}
		
		else{
			useFolder = string.Format("{0}/{1}", rootFolder, subFolder);
			
			// An existing subfolder is deleted with all its contents so frames from an earlier run
			// cannot mix in.
			if(System.IO.Directory.Exists(useFolder))
				System.IO.Directory.Delete(useFolder, true);
		}
		
		frameIndex = 0;
		
		System.IO.Directory.CreateDirectory(useFolder);
	}
	
	/// <summary>
	/// Lets game time follow real time again and restores the settings from GraphicsManager, not
	/// the values in place before OnEnable.
	/// </summary>
	void OnDisable () {
		Time.captureFramerate = 0;
		
		Application.targetFrameRate = Singleton<GraphicsManager>.Instance.currentGraphicsSettings.framerate;

		QualitySettings.antiAliasing = Singleton<GraphicsManager>.Instance.currentGraphicsSettings.antiAliasing;
	}
	
	void Update () {
		if(autoCapture)
			Capture();
	}
	
	int frameIndex;
	
	public void Capture(){
		// frameIndex restarts at zero on every enable, giving shot0000.png, shot0001.png and so
		// on.
		string path = string.Format("{0}/shot{1:D04}.png", useFolder, frameIndex++);
		Application.CaptureScreenshot(path, sizeMultiplier);
	}
	
	public void ScreenShot () {
		if(!System.IO.Directory.Exists("ScreenshotMovieOutput/Screenshots"))
			System.IO.Directory.CreateDirectory("ScreenshotMovieOutput/Screenshots");
		
		// Named by Time.frameCount, so two shots in the same frame write to the same file.
		string path = string.Format("{0}/shot {1:D04}.png", "ScreenshotMovieOutput/Screenshots", Time.frameCount);
		
		Application.CaptureScreenshot(path, sizeMultiplier);
	}
}
