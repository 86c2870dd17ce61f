/*
 * Wraps chat text into lines within a width budget and writes them into this object's Text, joined
 * by newlines. showTextFun calls OutText, which cuts the input into lines recursively and adds
 * them to the shared list. The list and the line counter are then cleared for the next call.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UISocialChatItemText : MonoBehaviour
{
    Text showText;
    List<string> list;
    int count;
    void Awake()
    {
    }
    public void showTextFun(string inputText, int charCount)
    {
        showText = transform.GetComponent<Text>();
        showText.text = "";
        list = new List<string>();    
        OutText(inputText,charCount);
        foreach (var item in list)
        {
            // count is 0 only for the first line, so newlines go between lines and never before
            // the first.
            if (count > 0)
            {
                showText.text = showText.text + "\n" + item;
            }
            else
            {
                showText.text = showText.text + item;
            }
            count++;
        }
        list.RemoveRange(0,list.Count);
        count = 0;
    }

    /// <summary>
    /// CJK characters in U+4E00 to U+9FBB count 1.5 and all others count 1; the character that
    /// brings the total to count or more ends the line and stays in it, so with count 4, three CJK
    /// characters (1.5, 3, 4.5) form one line.
    /// </summary>
    void OutText(string _name,int count)
    {
        string otherText = "";
        float size = 0;
        char[] chars = _name.ToCharArray();
        int index = 0;
        string _str = "";

        for (int i = 0; i < chars.Length; i++)
        {
            if (chars[i] >= 0x4E00 && chars[i] <= 0x9FBB)
            {
                size += 1.5f;
                index++;
            }
            else
            {
                size += 1;
                index++;
            }
            if (size >= count)
            {
                break;
            }
        }

        for (int i = 0; i <= index-1; i++)
        {
           
            _str += chars[i];
        }
        
        list.Add(_str);

        // The rest goes to a recursive call; each call takes at least one character from non-empty
        // text, so the text always gets shorter.
        otherText = _name.Remove(0, index);

        if (otherText.Length>0)
        {
            OutText(otherText,count);
        }
        else
        {
            return;
        }
    }
}
