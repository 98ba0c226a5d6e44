// The host's part, which the engine plays in the game: it builds the scene, sends Start, then takes
// each argument in turn: a state name sets AdConstants.currentState and runs ChangeState, any other
// word is sent to the UI object as a UI button would.
using System;
using UnityEngine;

GameObject ui=new GameObject("UI") { tag="UI" };
ui.AddComponent<AdController>();
ui.AddComponent<AdManager>();
ui.AddComponent<AdUIHandling>();
GameObject header=new GameObject("Header") { tag="Header" };
header.AddComponent<HeaderMenuListener>();
ui.SendMessage("Start");

foreach(string argument in args)
{
	Console.WriteLine("> "+argument);
	if(Enum.TryParse(argument,out AdConstants.States state))
	{
		AdConstants.currentState=state;
		ui.GetComponent<AdManager>().ChangeState();
	}
	else
	{
		ui.SendMessage(argument);
	}
}
