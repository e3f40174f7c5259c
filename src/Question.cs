/*
 * Plain data record for one quiz question. The constructor copies its eight arguments into the
 * public fields of the same names: number, category, question and answer text, image and audio
 * names, reference and web link.
 */
using UnityEngine;

public class Question
{
    public int questionNumber;
    public string category;
    public string question;
    public string answer;
    public string imageName;
    public string audioName;
    public string reference;
    public string webLink;

    public Question(int _questionNumber, string _category, string _question, string _answer, string _imageName, string _audioName, string _reference, string _webLink)
    {
        questionNumber = _questionNumber;
        category = _category;
        question = _question;
        answer = _answer;
        imageName = _imageName;
        audioName = _audioName;
        reference = _reference;
        webLink = _webLink;
    }
}
