/*
 * Passes every finished download, after its own base handling, on to the chat scene's handler.
 */
using UnityEngine;
using weldarel;

public class ChatThread : ADownload
{
    public ChatSceneScript chatScene;
	void Start ()
    {
	
	}
	
	void Update ()
    {
	
	}

    public override void downloadComplete(int actionId, byte[] data)
    {
        base.downloadComplete(actionId, data);
        chatScene.downloadComplete(actionId, data);
    }
}
