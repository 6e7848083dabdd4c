/*
 * Hands out one shared ILogger: the static instance property creates a Unity Logger on first read
 * and returns that same object afterward.
 */
using UnityEngine;

public class TheLogger
{
    static ILogger o_instance;
    
    public TheLogger ()
    {
        
    }
    
    public static ILogger instance 
    {
        get {
            if ( o_instance == null ) 
            {
                o_instance = new Logger();
            }
            
            return o_instance;
        }
    }
}
