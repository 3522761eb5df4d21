using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds nested data-model types only; an instance carries no state.
/// </summary>
public class DsModelSample {

	public class CrossSellDb
	{
		public int impressionThreshold = 0;
		public int numOfClicks = 0;

		public List<App> apps = new List<App> { };
		/// <summary>
		/// Starts as a default App, so it is non-null unless replaced.
		/// </summary>
		public App specialApp = new App();
	}

	public class App
	{
		public string appName = "Outer App Name";
		/// <summary>
		/// Every new App gets its own AppDetail, whose status starts as preparingAd.
		/// </summary>
		public AppDetail appDetail = new AppDetail();
		public int incentiveCoins = 0;

		/// <summary>
		/// Keeps the field defaults: "Outer App Name" and zero coins.
		/// </summary>
		public App(){
		}

		public App(string appName, int incentiveCoins)
		{
			this.appName = appName;
			this.incentiveCoins = incentiveCoins;
		}
	}

	public class AppDetail
	{
		public string appShortName = "Inner App Name";
		public AppStatus status = AppStatus.preparingAd;

		public AppDetail(){
		}

		public AppDetail(string appShortName)
		{
			this.appShortName = appShortName;
		}
	}

	public enum AppStatus
	{
		preparingAd = 0,	//when you don't have any data for this app in the server (the App object is empty)
		readyToServe = 1,	//this app is ready to serve (meaning you have all the following information right here)
		limitReached = 2,	//we had enough traffic for the day and don't need more people for this game
		installed = 3	//this one's self-explanatory
	}

	public DsModelSample(){
	}
}
