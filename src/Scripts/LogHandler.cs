/*
 * Routes log text to the console through MonoBehaviour.print.
 */
using UnityEngine;
public static class LogHandler {
    public static void DisplayLog(string theMessage) {
        MonoBehaviour.print(theMessage);
    }
}
