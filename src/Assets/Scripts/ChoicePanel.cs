using UnityEngine;

/// <summary>
/// Only holds references to the body and tool choice panels.
/// </summary>
public class ChoicePanel : MonoBehaviour
{
    public BodyChoicePanel bodyChoicePanel; //身体选择界面
    public ToolChoicePanel toolChoicePanel; //工具选择界面

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
