/*
 * Draws a debug circle of the given radius around a point in the horizontal XZ plane, as
 * Debug.DrawLine segments between points spaced 2π/20 apart; for example, i = 5 starts at position
 * + radius along forward.
 */
using UnityEngine;

public class Draw : MonoBehaviour {
    static int segments = 20;
    
    public static void circle(Vector3 position, float radius, Color colour) {
        for (int i = 0; i <= Draw.segments; i++) {
            float p1 = Mathf.PI * 2f * (i + 0) / Draw.segments;
            float p2 = Mathf.PI * 2f * (i + 1) / Draw.segments;
            
            Vector3 start = position + 
                radius * Vector3.forward * Mathf.Sin(p1) + 
                radius * Vector3.right * Mathf.Cos(p1);
                
            Vector3 end = position + 
                radius * Vector3.forward * Mathf.Sin(p2) + 
                radius * Vector3.right * Mathf.Cos(p2);
                    
            Debug.DrawLine(start, end, colour);
        }
    }
}
