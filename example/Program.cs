// The host's part for the title scene, as Unity would play it: the title object with TitleMain,
// a second of frames (Awake, Start, FixedUpdate: the start prompt fades), then the Start button.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

GameObject title = new GameObject("TitleMain");
TitleMain titleMain = title.AddComponent<TitleMain>();
EngineHost.Run(1.0f);

Transform panel = title.transform.Find("TitleCanvas/MainPanel");
Console.WriteLine("Version: " + panel.Find("versionsText").GetComponent<Text>().text);
Console.WriteLine(GlobalData.m_isNewPlayer ? "New player" : "Returning player");
Console.WriteLine("Gold: " + PlayerDataManager.GetInstance().GoldMoney + ", diamonds: " + PlayerDataManager.GetInstance().Diamonds);
Console.WriteLine("Start prompt alpha: " + panel.Find("startGame").GetComponent<Image>().color.a.ToString("0.00"));

titleMain.StartGame();
Console.WriteLine("Start pressed. Active scene: " + SceneManager.GetActiveScene().name + ", next scene: " + GlobalData.m_nextScene);
