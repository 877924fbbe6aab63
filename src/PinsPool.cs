/*
 * Fixed-size pool of GamePin instances, all created in Start as inactive children. A pin counts as
 * free while its GameObject is inactive. GetPin activates and returns the first free pin, or logs
 * an error and returns null when every pin is in use. GetPins calls it count times and keeps each
 * result, nulls included. Repool and Reset hand pins back by reparenting them, moving them to the
 * pool's position and deactivating them.
 */
using System.Collections.Generic;
using UnityEngine;

public class PinsPool : MonoBehaviour
{
    [SerializeField]
    private GamePin prefab;

    [SerializeField]
    private int poolSize = 5;

    private List<GamePin> pins = new List<GamePin>();

    private void Start()
    {
        pins.Clear();
        for (var i = 0; i < poolSize; i++)
        {
            pins.Add(Instantiate(prefab, transform.position, Quaternion.identity));
            pins[i].transform.parent = transform;
            pins[i].name = "Pin" + i;
            pins[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns every pin at once, whether in use or not.
    /// </summary>
    public void Reset()
    {
        foreach (var pin in pins)
        {
            pin.transform.parent = transform;
            pin.transform.position = transform.position;
            pin.transform.rotation = Quaternion.identity;
            pin.gameObject.SetActive(false);
        }
    }

    public GamePin GetPin()
    {
        foreach (var pin in pins)
        {
            if (!pin.gameObject.activeSelf)
            {
                pin.gameObject.SetActive(true);
                return pin;
            }
        }

        Debug.LogError("Could not grab object from pool, nothing available");
        return null;
    }

    public List<GamePin> GetPins(int count)
    {
        var list = new List<GamePin>();
        while (count-- > 0)
        {
            var pin = GetPin();
            list.Add(pin);
        }

        return list;
    }

    public void Repool(GamePin pin)
    {
        pin.transform.parent = transform;
        pin.transform.position = transform.position;
        pin.transform.rotation = Quaternion.identity;
        pin.gameObject.SetActive(false);
    }
}
