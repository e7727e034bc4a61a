/*
 * Static holder of process-wide settable values: a message text, an account id, an auth key, a
 * character flag and account data.
 */
using UnityEngine;
using Facebook;
using Packet;
using Packet.Base;
using Packet.Data;
using Network;

public static class MessageManager {
    public static string Message { get; set; }
    public static string AccountId { get; set; }
    public static string AuthKey { get; set; }
    public static bool CharacterEnabled { get; set; }
    public static AccountData AccountData { get; set; }
}
