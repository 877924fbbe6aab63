/*
 * Drives one player in a networked two-player pin-throwing match. It holds that player's stack of
 * pooled GamePin dots and turns a mouse click (local player) or a timed random roll (bot) into a
 * throw. A local throw raises OnShoot; AddPinToCircle then raises OnAddPinToCircle, re-enables
 * shooting and sends CmdAddPinToCircle, and the server checks the index and broadcasts
 * RpcAddPinToCircle so the other peers replay the throw. When the throw index reaches the end of
 * the stack, OnFinished fires. InitDots must run before Update or any throw, because dots is only
 * filled there.
 */
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;

public class CPNPlayerController : NetworkBehaviour
{
    public delegate void OnCompleteEventHandler(CPNPlayerController sender);

    public delegate void OnShootEventHandler(CPNPlayerController sender, GamePin pin);

    public delegate void OnPinToCircleEventHandler(CPNPlayerController sender, GamePin pin, float angle, float pinTime);

    public delegate void OnEnableCircleBonusEventHandler(CPNPlayerController sender, int obstacleType);

    /// <summary>
    /// Spacing in local units between stacked dots when InitDots first lays out a stack.
    /// </summary>
    private const float PINS_DISTANCE = 1f;

    /// <summary>
    /// World Y of the local player's stack (bottom); the opponent's stack sits at
    /// opponentPlayerPositionY and is rotated 180 degrees.
    /// </summary>
    private const float localPlayerPositionY = -5.2f;

    private const float opponentPlayerPositionY = 9f;

    [SerializeField]
    public PlayerStateBar stateBar;

    [SerializeField]
    private PowerBar powerBar;

    [SerializeField]
    private TimerBar timerBar;

    [SyncVar(hook = "OnNameChanged")]
    public string Name;

    [SyncVar(hook = "OnEloChanged")]
    public int Elo;

    /// <summary>
    /// Index of the next dot to throw; dots below this index have already left the stack.
    /// </summary>
    private int currThrowIdx;

    private List<GamePin> dots;

    /// <summary>
    /// Seconds between bot throws; SetBotTrophy lowers it as Elo rises, and InitDots and each
    /// successful throw copy it into botDelay.
    /// </summary>
    private float botThrowDelay = 1.5f;

    /// <summary>
    /// Bot hit probability: it drops by 0.02 after every successful throw and resets to 1 after a
    /// failed roll.
    /// </summary>
    private float botAccuracy = 1f;

    private float botDelay;

    public CircleController circle;

    public bool isBot;

    /// <summary>
    /// Set by the local instance's Start; the bot reads its CurrThrowIdx to scale its bonus, and
    /// SetBotTrophy reads its Elo.
    /// </summary>
    private static CPNPlayerController LocalPlayer;
    /// <summary>
    /// Message hashes registered in the static constructor, which route incoming command and RPC
    /// messages to the Invoke methods.
    /// </summary>
    private static int kCmdCmdAddPinToCircle;
    private static int kRpcRpcAddPinToCircle;

    public event OnCompleteEventHandler OnFinished;

    public event OnShootEventHandler OnShoot;

    public event OnPinToCircleEventHandler OnAddPinToCircle;

    public event OnEnableCircleBonusEventHandler OnEnableCircleBonus;

    /// <summary>
    /// Writes through NetworkName so the field and its dirty bit change. On a host, the setter
    /// calls this hook once more, and syncVarHookGuard stops that second pass from recursing
    /// further.
    /// </summary>
    private void OnNameChanged(string val)
    {
        NetworkName = val;
        stateBar.Name = val;
    }

    private void OnEloChanged(int val)
    {
        NetworkElo = val;
    }

    public bool canShoot { get; set; }

    public int CurrThrowIdx
    {
        get
        {
            return currThrowIdx;
        }
        // Re-lays the dots that are still stacked so the next one sits at local Y 0 and each later
        // one 1 unit lower. For example, with 5 dots and a new value of 2, dots 2, 3 and 4 tween
        // to Y 0, -1 and -2 over 0.1 s. DOComplete finishes any tween still running, so rapid
        // throws never leave two moves on one dot. Lowering the index, as AddPinToStack does,
        // pulls a thrown dot back on top.
        private set
        {
            currThrowIdx = value;
            var idx = currThrowIdx;
            var i = 0;
            while (idx < dots.Count)
            {
                dots[idx].transform.DOComplete();
                dots[idx].transform.DOLocalMoveY(i * -1f, 0.1f);
                idx++;
                i++;
            }
        }
    }

    /// <summary>
    /// Example: 8 dots with CurrThrowIdx 3 gives 5.
    /// </summary>
    public int DotsLeft
    {
        get
        {
            return dots.Count - CurrThrowIdx;
        }
    }

    /// <summary>
    /// Assigned only in the local player's Start. InitDots on either instance reads it, so that
    /// Start must have run first.
    /// </summary>
    public static PinsPool PinsPool { get; private set; }


    /// <summary>
    /// The local stack goes to the bottom with its state bar in the top-right corner, and the
    /// timer's OnElapsed re-enables shooting. The opponent's stack goes to the top, rotated 180
    /// degrees, with its bar in the top-left corner. Both stacks are then parked at Y -30 until
    /// InitDots moves them back.
    /// </summary>
    private void Start()
    {
        var cam = Camera.main.GetComponent<tk2dCamera>();
        if (isLocalPlayer)
        {
            LocalPlayer = this;
            PinsPool = GameObject.Find("PinsPool").GetComponent<PinsPool>();
            transform.position = new Vector3(0f, localPlayerPositionY, 0f);
            transform.rotation = Quaternion.Euler(0f, 0f, 0f);

            stateBar.transform.position = new Vector3(cam.ScreenExtents.xMax - 0.25f, cam.ScreenExtents.yMax - 0.25f,
                stateBar.transform.position.z);
            stateBar.transform.rotation = Quaternion.identity;
            stateBar.AnchorPosition = TextContainerAnchors.TopRight;

            timerBar.OnElapsed += delegate { canShoot = true; };
        }
        else
        {
            transform.position = new Vector3(0f, opponentPlayerPositionY, 0f);
            transform.rotation = Quaternion.Euler(0f, 0f, 180f);

            stateBar.transform.position = new Vector3(cam.ScreenExtents.xMin + 0.25f, cam.ScreenExtents.yMax - 0.25f,
                stateBar.transform.position.z);
            stateBar.transform.rotation = Quaternion.identity;
            stateBar.AnchorPosition = TextContainerAnchors.TopLeft;
        }

        transform.position = new Vector3(0f, -30f, 0f);
        stateBar.Init(Name);
        timerBar.gameObject.SetActive(false);
        powerBar.gameObject.SetActive(false);
    }

    public void InitDots(Level lvl)
    {
        if (isLocalPlayer)
        {
            transform.position = new Vector3(0f, localPlayerPositionY, 0f);
        }
        else
        {
            transform.position = new Vector3(0f, opponentPlayerPositionY, 0f);
        }

        // The host's own player gets pinsP1 on both machines: on the server that is the local
        // instance, and on a client it is the remote one. The client's player gets pinsP2
        // everywhere.
        var pins = isServer && isLocalPlayer || !isServer && !isLocalPlayer ? lvl.pinsP1 : lvl.pinsP2;
        InitDots(pins);
    }

    /// <summary>
    /// Takes pins.Count dots from the pool and stacks them 1 unit apart. The numbers count down, so
    /// with 4 pins the top dot shows 4 and the bottom dot shows 1. Shooting stays blocked until
    /// something sets canShoot, and the bot's accuracy and delay are reset.
    /// </summary>
    private void InitDots(List<Pin> pins)
    {
        currThrowIdx = 0;
        dots = PinsPool.GetPins(pins.Count);
        for (var i = 0; i < pins.Count; i++)
        {
            dots[i].transform.parent = transform;
            dots[i].transform.localPosition = Vector3.down * i * PINS_DISTANCE;
            dots[i].transform.localRotation = Quaternion.identity;
            dots[i].InitPlayer(pins[i].color, pins[i].type, pins.Count - i);
        }

        canShoot = false;
        botAccuracy = 1f;
        botDelay = botThrowDelay;
    }

    private void Update()
    {
        if (isLocalPlayer)
        {
            // A click counts only while shooting is allowed, dots remain and OnShoot has a
            // subscriber. canShoot stays false until AddPinToCircle or the timer sets it again.
            if (canShoot && Input.GetMouseButtonDown(0) && CurrThrowIdx < dots.Count && OnShoot != null)
            {
                dots[currThrowIdx].PlaySound(SoundManager.Instance.soundPin);
                OnShoot(this, dots[CurrThrowIdx]);
                CurrThrowIdx++;
                canShoot = false;
            }
        }
        else if (isBot && canShoot)
        {
            botDelay -= Time.deltaTime;
            // The bot waits out botDelay, then throws only when the circle color at 180 degrees
            // matches its next dot and a pin fits at that angle relative to the circle's current
            // rotation.
            if (botDelay <= 0f && circle.GetCurrentColor(180f) == dots[CurrThrowIdx].ColorType &&
                circle.CanAdd(180f - circle.CurrentRotation))
            {
                // The bonus rewards a bot that has fallen behind. For example, with the local
                // player at index 10, the bot at index 4 and accuracy 0.9, bonus = 6/200 = 0.03
                // and randomRange = 2 + (1 - 0.9 - 0.03) * 100 = 9, so the throw lands when the
                // roll is under 0.93, with an angle spread of 9. If the bot is ahead, the bonus is
                // negative.
                var bonus = (LocalPlayer.CurrThrowIdx - CurrThrowIdx) / 200f;
                var randomRange = 2f + (1f - botAccuracy - bonus) * 100;
                var roll = Random.Range(0f, 1f);
                if (roll < botAccuracy + bonus)
                {
                    CallRpcAddPinToCircle(CurrThrowIdx, circle.GetRandomAngle(180f - circle.CurrentRotation, randomRange),
                        circle.SmoothTime);
                    botAccuracy -= 0.02f;
                    botDelay = botThrowDelay;
                }
                else
                {
                    // On a failed roll no pin is placed: accuracy resets, the bot waits 1 s and
                    // the timer bar restarts.
                    botAccuracy = 1f;
                    botDelay = 1f;
                    timerBar.Init(1f);
                }
            }
        }
    }

    /// <summary>
    /// Raises OnAddPinToCircle with the thrown dot. A Finisher dot shrinks itself and every earlier
    /// dot, and the factor drops by 0.8 at each Finisher met while walking down to index 0. For
    /// example, with Finishers at 5 and 2, dots 5 to 3 scale to 0.8 and dots 2 to 0 scale to 0.64,
    /// after a 0.2 s delay. The local player then regains shooting and forwards the throw to the
    /// server.
    /// </summary>
    public void AddPinToCircle(int pinIndex, float angle, float pinTime)
    {
        if (OnAddPinToCircle != null)
        {
            OnAddPinToCircle(this, dots[pinIndex], angle, pinTime);
        }

        if (dots[pinIndex].Type == Pin.Type.Finisher)
        {
            var rate = 1f;
            for (var i = pinIndex; i >= 0; i--)
            {
                if (dots[i].Type == Pin.Type.Finisher)
                {
                    rate *= 0.8f;
                }

                dots[i].transform.DOScale(rate, 0.2f).SetDelay(0.2f);
            }
        }

        if (isLocalPlayer)
        {
            canShoot = true;
            CallCmdAddPinToCircle(pinIndex, angle, pinTime);
        }
    }

    private bool IsValidPinIndex(int pinIndex)
    {
        return dots != null && pinIndex >= 0 && pinIndex < dots.Count;
    }

    [Command]
    private void CmdAddPinToCircle(int pinIndex, float angle, float pinTime)
    {
        if (!IsValidPinIndex(pinIndex))
        {
            return;
        }

        CallRpcAddPinToCircle(pinIndex, angle, pinTime);
    }

    [ClientRpc]
    private void RpcAddPinToCircle(int pinIndex, float angle, float pinTime)
    {
        if (!isLocalPlayer)
        {
            if (!IsValidPinIndex(pinIndex))
            {
                return;
            }

            CurrThrowIdx++;
            AddPinToCircle(pinIndex, angle, pinTime);
        }

        if (CurrThrowIdx >= dots.Count)
        {
            canShoot = false;
            if (OnFinished != null)
            {
                OnFinished(this);
            }
        }
    }

    /// <summary>
    /// Only the local player takes a dot back: the index drops by one and the 1 s timer restarts,
    /// and its OnElapsed re-enables shooting.
    /// </summary>
    public void AddPinToStack(int pinIndex)
    {
        if (isLocalPlayer)
        {
            CurrThrowIdx--;
            timerBar.Init(1f);
        }
    }

    /// <summary>
    /// Matches the bot to the local player's Elo and shortens its throw delay as Elo rises. For
    /// example, Elo 1000 gives 1.7 - 0.2 = 1.5 s and Elo 2500 gives 1.2 s.
    /// </summary>
    public void SetBotTrophy()
    {
        NetworkElo = LocalPlayer.Elo;
        botThrowDelay = 1.7f - Elo / 5000f;
    }

    private void UNetVersion()
    {
    }

    /// <summary>
    /// Setter for Name: runs the hook on a host, then stores the value and marks dirty bit 1 for
    /// OnSerialize.
    /// </summary>
    public string NetworkName
    {
        get
        {
            return Name;
        }
        set
        {
            if (NetworkServer.localClientActive && !syncVarHookGuard)
            {
                syncVarHookGuard = true;
                OnNameChanged(value);
                syncVarHookGuard = false;
            }

            SetSyncVar(value, ref Name, 1u);
        }
    }

    /// <summary>
    /// Setter for Elo: same pattern as NetworkName, using dirty bit 2.
    /// </summary>
    public int NetworkElo
    {
        get
        {
            return Elo;
        }
        set
        {
            if (NetworkServer.localClientActive && !syncVarHookGuard)
            {
                syncVarHookGuard = true;
                OnEloChanged(value);
                syncVarHookGuard = false;
            }

            SetSyncVar(value, ref Elo, 2u);
        }
    }

    /// <summary>
    /// Server-side entry for the command message. It reads the index, angle and time in the order
    /// CallCmdAddPinToCircle writes them.
    /// </summary>
    protected static void InvokeCmdCmdAddPinToCircle(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAddPinToCircle called on client.");
            return;
        }

        ((CPNPlayerController)obj).CmdAddPinToCircle((int)reader.ReadPackedUInt32(), reader.ReadSingle(),
            reader.ReadSingle());
    }

    /// <summary>
    /// Only a client may send the command. A host calls CmdAddPinToCircle directly; otherwise the
    /// message carries a header, the command hash, this object's netId and the three arguments, and
    /// goes out on channel 0.
    /// </summary>
    public void CallCmdAddPinToCircle(int pinIndex, float angle, float pinTime)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdAddPinToCircle called on server.");
            return;
        }

        if (isServer)
        {
            CmdAddPinToCircle(pinIndex, angle, pinTime);
            return;
        }

        var networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdAddPinToCircle);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)pinIndex);
        networkWriter.Write(angle);
        networkWriter.Write(pinTime);
        SendCommandInternal(networkWriter, 0, "CmdAddPinToCircle");
    }

    /// <summary>
    /// Client-side entry for the RPC message. It reads the arguments in the order
    /// CallRpcAddPinToCircle writes them.
    /// </summary>
    protected static void InvokeRpcRpcAddPinToCircle(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcAddPinToCircle called on server.");
            return;
        }

        ((CPNPlayerController)obj).RpcAddPinToCircle((int)reader.ReadPackedUInt32(), reader.ReadSingle(),
            reader.ReadSingle());
    }

    /// <summary>
    /// Only the server may send the RPC. The message has the same layout as the command, with the
    /// RPC hash in place of the command hash.
    /// </summary>
    public void CallRpcAddPinToCircle(int pinIndex, float angle, float pinTime)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcAddPinToCircle called on client.");
            return;
        }

        var networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcAddPinToCircle);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)pinIndex);
        networkWriter.Write(angle);
        networkWriter.Write(pinTime);
        SendRPCInternal(networkWriter, 0, "RpcAddPinToCircle");
    }

    /// <summary>
    /// Links both message hashes to their Invoke handlers before any instance exists, so incoming
    /// messages can reach them.
    /// </summary>
    static CPNPlayerController()
    {
        kCmdCmdAddPinToCircle = -1775414179;
        NetworkBehaviour.RegisterCommandDelegate(typeof(CPNPlayerController), kCmdCmdAddPinToCircle,
            InvokeCmdCmdAddPinToCircle);
        kRpcRpcAddPinToCircle = 1093470643;
        NetworkBehaviour.RegisterRpcDelegate(typeof(CPNPlayerController), kRpcRpcAddPinToCircle,
            InvokeRpcRpcAddPinToCircle);
        NetworkCRC.RegisterBehaviour("CPNPlayerController", 0);
    }

    /// <summary>
    /// A full write sends Name and Elo with no mask. A delta write puts the dirty mask once, before
    /// the first changed value, then the values in bit order; for example, bits 2 give the mask
    /// followed by Elo alone. With nothing dirty, the mask is still written and false is returned.
    /// </summary>
    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        if (forceAll)
        {
            writer.Write(Name);
            writer.WritePackedUInt32((uint)Elo);
            return true;
        }

        var maskWritten = false;
        if ((syncVarDirtyBits & 1u) != 0u)
        {
            if (!maskWritten)
            {
                writer.WritePackedUInt32(syncVarDirtyBits);
                maskWritten = true;
            }

            writer.Write(Name);
        }

        if ((syncVarDirtyBits & 2u) != 0u)
        {
            if (!maskWritten)
            {
                writer.WritePackedUInt32(syncVarDirtyBits);
                maskWritten = true;
            }

            writer.WritePackedUInt32((uint)Elo);
        }

        if (!maskWritten)
        {
            writer.WritePackedUInt32(syncVarDirtyBits);
        }

        return maskWritten;
    }

    /// <summary>
    /// Mirrors OnSerialize. The initial state sets the fields directly without hooks, while deltas
    /// read the mask and route each changed value through its hook, so the state bar label updates.
    /// </summary>
    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
        if (initialState)
        {
            Name = reader.ReadString();
            Elo = (int)reader.ReadPackedUInt32();
            return;
        }

        var dirtyMask = (int)reader.ReadPackedUInt32();
        if ((dirtyMask & 1) != 0)
        {
            OnNameChanged(reader.ReadString());
        }

        if ((dirtyMask & 2) != 0)
        {
            OnEloChanged((int)reader.ReadPackedUInt32());
        }
    }
}
