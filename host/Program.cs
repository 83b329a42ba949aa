using System;
using UnityEngine;

/// <summary>
/// The start: loads MapScene, then reads the device's commands from standard input, one a line,
/// until "quit" or the end of the input. Game time runs only while commands run frames.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Device device = Device.Start();
		string line;
		while((line = Console.ReadLine()) != null)
		{
			if(!device.Execute(line)) break;
		}
	}
}
