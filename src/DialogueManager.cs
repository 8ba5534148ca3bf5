/*
 * Scene singleton that holds a referenced XML asset, a list of dialogue lines and the list of
 * actor assets for the dialogue system.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DialogueManager : Singleton<DialogueManager>
{
    //需要检测的XML文件
    [SerializeField]
    public UnityEngine.Object xmlFileObject;

    //检测到的行
    [Space(5)]
    public List<DialogueLine> LineList;
    public List<Dialogue_Actor> ActorList = new List<Dialogue_Actor>();

    public DialogueManager() { }

}
