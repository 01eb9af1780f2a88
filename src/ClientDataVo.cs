/*
 * Loads the game's data file from Resources, decrypts it with AES, parses it as JSON and builds
 * the shared game data, then lets the shared user data load its cached state against that game
 * data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

public class ClientDataVo
{
	public static UserDataVo userData = new UserDataVo();
	public static GameDataVo gameData;
	
	public static Action
        initGameUICallback;
    public static Action
        initUsetInterfaceCallback;
    /// <summary>
    /// The resource name and the key are both MD5 sums of fixed strings. gameData must exist before
    /// userData.LoadCachedUserData runs.
    /// </summary>
    public static void LodatGameData()
	{
		TextAsset textAsset = Resources.Load<TextAsset>(MD5Wrapper.Md5Sum("wop_game_data.txt"));
		byte[] dataDecrypt = AES.Decrypt(textAsset.bytes, MD5Wrapper.Md5Sum("GAME_DATA_SECRET_KEY"));
		string jsonString = System.Text.Encoding.UTF8.GetString(dataDecrypt);
		var json = Json.Deserialize(jsonString) as Dictionary<string, object>;
		gameData = new GameDataVo(json["gameData"] as Dictionary<string, object>);
		userData.LoadCachedUserData(gameData);
	}


}
