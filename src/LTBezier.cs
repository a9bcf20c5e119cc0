/*
 * Samples a cubic bezier at evenly spaced parameter values, keeps the running chord lengths, and
 * inverts that table so point(t) returns the point a fraction t of the way along the curve's
 * length.
 */
using UnityEngine;

/**
 * Holds a bezier curve created from the supplied points
 * 
 * @class LTBezier
 * @constructor
 * @param {Vector3} a is the startPoint
 * @param {Vector3} b is the controlPoint1
 * @param {Vector3} c is the controlPoint2
 * @param {Vetor3} d is the endPoint
 * @param {Number} precision of the calculation, default is 0.01, can increase or decrease depending on required accuracy
 */

public class LTBezier {

    public float length;
    Vector3 a, aa, bb, cc;
    float len;
    float[] arcLengths;

    /////////////////////////////////////////////////////////////////////////////////
    // constructor
    /////////////////////////////////////////////////////////////////////////////////

    public LTBezier(Vector3 a, Vector3 b, Vector3 c, Vector3 d, float precision){
        this.a = a;
        // The cubic is expanded to aa·t³ + bb·t² + cc·t + a, which bezierPoint evaluates in Horner
        // form.
        aa = -a + 3f * (b - c) + d;
        bb = 3f * (a + c) - 6f * b;
        cc = 3f * (b - a);
        
        len = 1.0f / precision;
        // With precision 0.01, len is 100 and the table holds 101 cumulative lengths, one for each
        // t = i·0.01.
        arcLengths = new float[(int)len + 1];
        arcLengths[0] = 0;
        
        Vector3 ov = a;
        Vector3 v;
        float clen = 0.0f;
        for (int i = 1; i <= len; i++) {
            v = this.bezierPoint(i * precision);
            clen += (ov - v).magnitude;
            this.arcLengths[i] = clen;
            ov = v;
        }
        this.length = clen;
    }

    /////////////////////////////////////////////////////////////////////////////////
    // private methods
    /////////////////////////////////////////////////////////////////////////////////
    
    private float map(float u ) {
        // Binary search for the first sample whose length reaches the target, then steps back one
        // if that sample overshoots, and interpolates linearly. For example, at length 10 and u =
        // 0.5, the target is 5; with samples 40 and 41 at 4.9 and 5.1, the result is (40 +
        // 0.1/0.2)/100 = 0.405.
        float targetLength = u * this.arcLengths[(int)len];
        int low = 0, high = (int)len, index = 0;
        while (low < high) {
            index = low + (((high - low) / 2) | 0);
            if (this.arcLengths[index] < targetLength) {
                low = index + 1;
            }else{
                high = index;
            }
        }
        if (this.arcLengths[index] > targetLength) {
            index--;
        }
        if(index < 0){
            index = 0;
        }
        return (index  + (targetLength - this.arcLengths[index]) / (this.arcLengths[index + 1] - this.arcLengths[index])) / len;
    }


    private Vector3 bezierPoint(float t) {
        return ((aa * t + bb) * t + cc) * t + a;
    }

    /////////////////////////////////////////////////////////////////////////////////
    // public methods
    /////////////////////////////////////////////////////////////////////////////////

    public Vector3 point(float t){
        return bezierPoint(map(t));
    }
}
