using UnityEngine;
using System.Collections.Generic;

public class SkillzDelegate : MonoBehaviour {
		public void startGame(Dictionary<string, string> matchRules)
		{
			Application.LoadLevel("scigalka lm");
		}

		// This is an example receiver function for receiving messages from Skillz.
		//  Note that this method must be called on the component that is implementing SkillzDelegate
		//  in order to receive messages. The name of the receiver function can be changed from
		//  "receiveSkillzMessage" by passing the name in as well when calling nativeSkillzInitialize
		public void receiveSkillzMessage(string message)
		{
			// Any message from Skillz resets the loop and switches to menu 4, whatever the message
			// says.
			LoopedEnviroment.loop = 0;
			MainMenuManager.instance.ChangeMenu(4);
		}
}
