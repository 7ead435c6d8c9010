using UnityEngine;
using System.Runtime.InteropServices;

/// <summary>
/// Wraps native functions linked into the iOS player; "__Internal" calls resolve only in iOS
/// builds.
/// </summary>
public class IosNativeAudio
{
	[DllImport("__Internal")]
	private static extern int _LoadSound();

	[DllImport("__Internal")]
	private static extern void _PlaySound();

	[DllImport("__Internal")]
	private static extern int _Test(int a);


	//Функции для C# — метод заворачивает в себя внутренние методы библиотек
	// Публичные
	
	public static void LoadSound()
	{
		_LoadSound(); 
	}

	public static void PlaySound()
	{
		_PlaySound(); 
	}

	public static int Test(int a)
	{
		return _Test(a);
	}
	
}
