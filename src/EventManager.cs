/*
 * Maps event names to multicast delegates, so components can subscribe, unsubscribe and broadcast
 * by string with one EventParam argument. Most operations go through the instance property, which
 * finds the active EventManager in the scene on first use and creates its dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class EventManager : MonoBehaviour
{
    private Dictionary<string, Action<EventParam>> eventDictionary;
    private EventManager eventManager;

    /// <summary>
    /// Cached after the first successful search. If no EventManager is active, it logs an error and
    /// returns null.
    /// </summary>
    public EventManager instance
    {
        get
        {
            if (!eventManager)
            {
                eventManager = FindObjectOfType(typeof(EventManager)) as EventManager;

                if (!eventManager)
                {
                    Debug.LogError("There needs to be one active EventManger script on a GameObject in your scene.");
                }
                else
                {
                    eventManager.Init();
                }
            }

            return eventManager;
        }
    }

    void Init()
    {
        if (eventDictionary == null)
        {
            eventDictionary = new Dictionary<string, Action<EventParam>>();
        }
    }

    public void StartListening(string eventName, Action<EventParam> listener)
    {
        Action<EventParam> thisEvent = null;
        if (instance.eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            // Combining delegates produces a new delegate value, so the result must be written
            // back into the dictionary for the listener to take effect.
            thisEvent += listener;
            instance.eventDictionary[eventName] = thisEvent;
        }
        else
        {
            thisEvent += listener;
            instance.eventDictionary.Add(eventName, thisEvent);
        }
    }

    public void StopListening(string eventName, Action<EventParam> listener)
    {
        // Returns without searching the scene when this component has not yet resolved its
        // instance.
        if (eventManager == null) return;
        Action<EventParam> thisEvent = null;
        if (instance.eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            // Removing the last listener leaves null stored under the name, which TriggerEvent
            // checks before invoking.
            thisEvent -= listener;
            instance.eventDictionary[eventName] = thisEvent;
        }
    }

    public void TriggerEvent(string eventName, EventParam eventParam)
    {
        Action<EventParam> thisEvent = null;
        if (instance.eventDictionary.TryGetValue(eventName, out thisEvent) && thisEvent != null)
        {
            thisEvent.Invoke(eventParam);
        }
    }
}
