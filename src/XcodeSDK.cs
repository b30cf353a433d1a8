/*
 * Static entry points with empty bodies, so every call returns at once without effect.
 */
using UnityEngine;

public class XcodeSDK {

	public static void ShowMoreApps()
	{
	}

	public static void StartApp()
	{
	}

	public static void GetPath(string thepath)
	{
	}
	
	public static void BuyOnLineXcode()
	{
	}
	
	public static void BuyAnimals()
	{
	}

	public static void CheckBuyAnimals()
	{
	}
	
	public static void GetNetWork(string thepath)
	{
	}
}
