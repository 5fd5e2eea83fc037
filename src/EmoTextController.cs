/*
 * Shows queued floating text messages on a fixed pool of text items, staggering their animations
 * by a shared delay. ShowMessage only enqueues; each Update hands at most one queued message to
 * the first idle item and returns, and otherwise runs the countdowns and recycles items whose
 * first text field has faded to zero alpha.
 */
using System;
using Common.Extensions;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using Modules.App.Controller.Emotional;
using Modules.App.Data.Levels;
using TMPro;

[System.Serializable]
public class EmoMessage
{
    public string MessageText;
    public bool IsExtra;
    /// <summary>
    /// Invoked when the message is assigned to an item, which can be before its animation starts.
    /// </summary>
    public Action ShowCallback;
}

public class EmoTextController : MonoBehaviour
{
    [SerializeField] private EmoTextItem[] _emoTextItems;
    [SerializeField] private float _delay;
    [SerializeField] private float _totalDelay;
    private List<EmoMessage> _messagesQueue = new List<EmoMessage>();
    private Vector2 _showPosition;

    private void Awake()
    {
        Reset();
    }

    public void Setup(Vector2 showPosition)
    {
        _showPosition = showPosition;
    }

    /// <summary>
    /// Clears the show position as well, so Setup must be called after Reset for messages to appear
    /// anywhere but the origin.
    /// </summary>
    public void Reset()
    {
        // Starting at minus one delay makes the first message's countdown zero once the delay is
        // added.
        _totalDelay = _delay * -1f;
        foreach (var emoTextItem in _emoTextItems)
        {
            emoTextItem.Anim.SetActive(false);
            emoTextItem.AnimEx.SetActive(false);
            emoTextItem.IsPlay = false;
            emoTextItem.IsExtraEffect = false;
        }
        _showPosition = Vector2.zero;
        _messagesQueue.Clear();
    }

    public void ShowMessage(string text, bool isExtra = false, Action showCallback = null)
    {
        EmoMessage msg = new EmoMessage();

        msg.MessageText = text;
        msg.IsExtra = isExtra;
        msg.ShowCallback = showCallback;

        _messagesQueue.Add(msg);
    }

    private void Update()
    {
        if (_messagesQueue.Count != 0)
        {
            for (int i = 0; i < _emoTextItems.Length; i++)
            {
                var item = _emoTextItems[i];
                if (!item.IsPlay)
                {
                    // Each message assigned soon after another waits one more delay. Example: with
                    // a delay of 0.5 starting from -0.5, the first message gets countdown 0 and
                    // the next about 0.5, less the time passed between them.
                    _totalDelay += _delay;
                    foreach (var field in item.TextFields)
                    {
                        field.text = _messagesQueue[0].MessageText;
                    }
                    item.IsExtraEffect = _messagesQueue[0].IsExtra;
                    item.Countdown = _totalDelay;
                    item.transform.SetXY(_showPosition.x, _showPosition.y);
                    item.IsPlay = true;
                    _messagesQueue[0].ShowCallback?.Invoke();
                    _messagesQueue.RemoveAt(0);
                    return;
                }
            }
        }

        foreach (var item in _emoTextItems)
        {
            if (item.IsPlay)
            {
                if (item.Countdown <= 0f)
                {
                    item.Anim.SetActive(true);
                    if (item.IsExtraEffect)
                    {
                        item.AnimEx.SetActive(true);
                    }
                }
                else
                {
                    item.Countdown -= Time.deltaTime;
                }
                if (item.TextFields[0].alpha == 0f)
                {
                    item.Anim.SetActive(false);
                    item.AnimEx.SetActive(false);
                    // Setting alpha just above zero keeps the faded check from firing again on the
                    // next frame before the item is reused.
                    item.TextFields[0].alpha = 0.01f;
                    item.transform.SetXY(_showPosition.x, _showPosition.y);
                    item.IsPlay = false;
                }
            }
        }

        // The shared delay decays over time back toward minus one delay, so messages spaced far
        // apart start without waiting.
        if (_totalDelay > _delay * -1f)
            _totalDelay -= Time.deltaTime;
    }
}
