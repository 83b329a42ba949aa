/*
 * Holds one received message: the sender's player id and the bytes parsed from comma-separated
 * decimal text.
 */
using System;
using System.Collections.Generic;

public class GameCenterDataPackage {
	string _playerID;
	byte[] _buffer;

	public GameCenterDataPackage(string player, string recivedData) {
		_playerID = player;

		char[] splitter = new char[]{','};
		// Each field must be a whole number from 0 to 255, so "1,2,255" becomes three bytes; an
		// empty field or 256 makes Convert.ToByte throw.
		string[] rx = recivedData.Split(splitter);

		List<byte> d = new List<byte>();
		foreach(string val in rx) {
			d.Add(Convert.ToByte(val));
		}
		_buffer = d.ToArray();
	}

	///-----------------------------------------------------------------------------------
	/// Properties
	///-----------------------------------------------------------------------------------
	public string playerID {
		get { return _playerID; }
	}
	
	public byte[] buffer {
		get { return _buffer; }
	}
}
