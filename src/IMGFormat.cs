/*
 * Declares an enum naming two image file formats, Tga and Jpg.
 */
using UnityEngine;

public enum IMGFormat { Tga, Jpg };
