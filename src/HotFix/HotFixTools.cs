/*
 * Shared helpers: protobuf serialization through one reused stream, and Button/Toggle extensions
 * that leave exactly one script listener.
 */
using Google.Protobuf;
using System.IO;
using UnityEngine.UI;
using UnityEngine.Events;

namespace HotFix
{
    public static class HotFixTools
    {

        static MemoryStream Msgmem = new MemoryStream();
        public static byte[] NetMessageToBytes(IMessage aMessage)
        {
            // Resetting both position and length stops bytes of an earlier, longer message from
            // remaining. ToArray copies, so each caller gets its own array.
            Msgmem.Position = 0;
            Msgmem.SetLength(0);
            aMessage.WriteTo(Msgmem);
            return Msgmem.ToArray();
        }

        public static void ButtonAddListener(this Button aButton, UnityAction CallFun)
        {
            // RemoveAllListeners clears listeners added from code, so the callback passed here
            // replaces them instead of adding to them.
            aButton.onClick.RemoveAllListeners();
            aButton.onClick.AddListener(CallFun);
        }

        public static void ToggleAddlistener(this Toggle aToggle, UnityAction<bool> CallFun)
        {
            aToggle.onValueChanged.RemoveAllListeners();
            aToggle.onValueChanged.AddListener(CallFun);
        }
    }
}
