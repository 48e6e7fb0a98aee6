/*
 * Declares the enums shared by the Mega modifier code, covering repeat modes, axes, falloff, hose
 * shape, integrators, painting and more, plus a context struct and a flags enum of mesh channels.
 * Apart from MegaModChannel, each enum is a plain list numbered from zero.
 */
using UnityEngine;

public enum MegaRepeatMode 	{ Loop, Clamp, PingPong }
public enum MegaMorphAnimType 	{ Bezier, Hermite }
public enum MegaJobType 		{ Modifier, FaceNormalCalc, VertexNormalCalc, FaceTangentCalc, VertexTangentCalc };
public enum MegaAlter 			{ Offset, Scale, Both }
public enum MegaEffectAxis 		{ X, Y, XY }
public enum MegaHandleType 		{ Position, Free }

/// <summary>
/// Serializable so Unity can store it inside serialized components; it groups a bounding box, an
/// offset, a MegaModifiers reference and a GameObject.
/// </summary>
[System.Serializable]
public struct MegaModContext
{
	public MegaBox3			bbox;
	public Vector3			Offset;
	public MegaModifiers	mod;
	public GameObject		go;
}

public enum MegaNormType { Normals, Vertices, Average }
public enum MegaHoseType { Round, Rectangle, DSection }
public enum MegaWeightChannel { Red, Green, Blue, Alpha, None }
public enum MegaBlendAnimMode { Replace, Additive }
public enum MegaVolumeType	{ Box, Sphere }
public enum MegaChannel { Red, Green, Blue, Alpha }
public enum MegaFallOff { Gauss, Linear, Point }
public enum MegaAxis { X, Y, Z }
public enum MegaInterpMethod { None, Linear, Bez }
public enum MegaRubberType { Custom, SoftRubber, HardRubber, Jelly, SoftLatex }
public enum MegaHoseSmooth { SMOOTHALL, SMOOTHNONE, SMOOTHSIDES, SMOOTHSEGS }
public enum MegaNormalMethod { Unity, Mega, }
public enum MegaIntegrator { Euler, Verlet, VerletTimeCorrected, MidPoint }
public enum MegaAffect { X, Y, Z, XY, XZ, YZ, XYZ, None }
public enum MegaDeformType { Old, RayCast, NearPoint }
public enum MeshShapeType { Fill, Tube, Box, Ribbon }

/// <summary>
/// The values combine with |, e.g. Verts | Normals is 17; All is 32767, the lowest 15 bits set, so
/// it includes every named channel.
/// </summary>
[System.Flags]
public enum MegaModChannel 
{ None=0, Verts=1, UV=2, UV1=4, UV2=8, Normals=16, Tris=32, Col=64, Selection=128, All=32767 }

public enum MegaLinkSrc { Position, LocalPosition, Rotation, LocalRotation, Scale, DotRotation, Angle, RotationXY, RotationXZ, RotationYZ }
public enum MegaMeltMat { Ice, Glass, Jelly, Plastic, Custom }
public enum MegaPaintMode { Add, Subtract, Set, Multiply }
