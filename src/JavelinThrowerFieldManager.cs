/*
 * Builds the javelin field markings as procedural flat meshes. Init builds nCircles short arc
 * meshes under this object, then a full-circle template that BuildBorderLines clones around the
 * circle under a lines_borders parent before stripping the template's mesh components and clearing
 * lineBase, and finally spawns the distance-number prefab. BuildRecordLine later reuses or creates
 * lineBase to draw a record arc with its own material. BuildBaseElement is the shared mesh writer,
 * making an upward-facing strip of quads along an arc in the XZ plane.
 */
using System.Collections.Generic;

using UnityEngine;
using DALTELIX_Private;

public class JavelinThrowerFieldManager : MonoBehaviour {
  public static JavelinThrowerFieldManager manager = null;
  
  public int nQuadsPerSegment;
  public int minNSegments;
  public int maxNSegments;
  public float startRadius;
  public float deltaRadius;
  public float nCircles;
  
  public float offsetGlobalPos;
  
  public float lineThickness;
  
  public float borderLineElmtLength;
  
  public Material lineMaterial;
  
  public Material lineMaterialRecord;  
    
  GameObject lineBase;
  public float finalRotationAroundY;
      
  List<GameObject> listBaseElements;
  List<GameObject> listElements;  
  
  GameObject borderLineGO;
  List<GameObject> listBorderLines;  
  
  public GameObject fieldNumberPrefab;
  
  void Awake () {
    manager = this;
    
  }
  
  void BuildBorderElement() {
    Transform tfrCell = (new GameObject()).transform;
    tfrCell.name = "line_element";

    MeshFilter meshFilter = (MeshFilter)tfrCell.gameObject.AddComponent(typeof(MeshFilter));
    tfrCell.gameObject.AddComponent(typeof(MeshRenderer));
    // The radius is the midpoint of the first and last ring radii: start 10, delta 5 and nCircles
    // 5 give 10·0.5 + 30·0.5 = 20, with 8 segments over 360 degrees.
    BuildBaseElement(meshFilter, (startRadius*0.5f + (startRadius + deltaRadius * (nCircles-1))*0.5f), 8, 360, lineThickness);
    tfrCell.renderer.material = lineMaterial;
        
    tfrCell.parent = JavelinEnvironmentManager.manager.transform;    
    tfrCell.localPosition = new Vector3(-offsetGlobalPos, -0.01f, 0);
    tfrCell.localScale = Vector3.one;
    
    // BuildBorderLines clones lineBase and uses its parent, so this must run first.
    lineBase = tfrCell.gameObject;
  }
  
  void BuildBorderLines() {
    // border lines
    borderLineGO = (new GameObject());
    borderLineGO.name = "lines_borders";
    borderLineGO.transform.parent = lineBase.transform.parent;
    borderLineGO.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
    borderLineGO.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
    borderLineGO.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);    
    
    // build border lines collection
    listBorderLines = new List<GameObject>();
    // Makes 360/borderLineElmtLength copies, each turned by borderLineElmtLength degrees: a length
    // of 45 gives 8 copies at 0, 45, ..., 315.
    for (int i = 0; i < 360/borderLineElmtLength; i++) {    
      GameObject lineGO = (GameObject)Instantiate(lineBase);
      lineGO.name = "line_" + i;
      lineGO.transform.parent = borderLineGO.transform;
      lineGO.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
      lineGO.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, i * (360/(360/borderLineElmtLength)), 0.0f));
      lineGO.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
      
      listBorderLines.Add(lineGO);
    }
    
    borderLineGO.transform.parent = null;
    
    // rotate base element production
    MeshFilter.Destroy(lineBase.GetComponent<MeshFilter>());
    // With the MeshFilter destroyed just above, lineBase is left as an empty transform; the clones
    // made in the loop keep their own components.
    MeshRenderer.Destroy(lineBase.GetComponent<MeshRenderer>());
    // The template keeps no mesh now, so the record line builds its own.
    lineBase = null;
    // Final placement under the environment manager, shifted by -offsetGlobalPos and turned by
    // finalRotationAroundY, the angle that InverseLane tests.
    borderLineGO.transform.parent = JavelinEnvironmentManager.manager.transform;
    borderLineGO.transform.localPosition = new Vector3(-offsetGlobalPos, 0.0f, 0.0f);
    borderLineGO.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, finalRotationAroundY, 0.0f));
    borderLineGO.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);    
  }
  
  void BuildBaseElement(MeshFilter meshFilter, float radius, int nSegments, float arcAngle, float thickness) {
    Vector3 pos;    
    // Two vertices, inner and outer, for each of the nSegments+1 arc steps: 8 segments give 18
    // vertices.
    Vector3[] vertices = new Vector3[nSegments*2+2];
    Vector3[] normales = new Vector3[nSegments*2+2];
    // Two triangles per segment: each step writes the first one of the segment it starts and
    // the second one of the segment it ends.
    int[] triangles = new int[nSegments*6*1];
    
    // Step i lies at angle i·arcAngle/nSegments around +Y from +X: arcAngle 360 over 8 segments
    // puts steps 45 degrees apart, and the last step lands on the first.
    for (int i=0; i<nSegments+1; i++) {   
      pos = (Quaternion.AngleAxis(i*(arcAngle/nSegments), Vector3.up) * Vector3.right);
      
      Debug.Log("------i = " + i + " ; pos = " + pos);
      // Even and odd steps swap which vertex of the pair is inner: vertex 2i is inner at even i
      // and outer at odd i, so the two index patterns below differ to match.
      if (i%2==0) {
        vertices[i*2+0] = pos * radius;
        vertices[i*2+1] = pos * (radius + thickness);          
        normales[i*2+0] = Vector3.up;
        normales[i*2+1] = Vector3.up;
        
        // Only steps before the last start a segment.
        if (i < nSegments) {
          triangles[i*6+0] = i*2+1;
          triangles[i*6+1] = i*2+0;
          triangles[i*6+2] = i*2+3;
        }
        // Step 0 ends no segment, so the even branch checks i > 0; odd steps are never 0 and need
        // no check.
        if (i > 0) {
          triangles[i*6-3] = i*2+0;
          triangles[i*6-2] = i*2+1;
          triangles[i*6-1] = i*2-2;
        }
        
      } else {
        vertices[i*2]   = pos * (radius + thickness);
        vertices[i*2+1] = pos * radius;      
        normales[i*2+0] = Vector3.up;
        normales[i*2+1] = Vector3.up;
        
        if (i < nSegments) {
          triangles[i*6+0] = i*2+0;
          triangles[i*6+1] = i*2+1;
          triangles[i*6+2] = i*2+2;
        }
        triangles[i*6-3] = i*2+1;
        triangles[i*6-2] = i*2+0;
        triangles[i*6-1] = i*2-1;
      }                 
    }    
    // Reading meshFilter.mesh gives this object its own mesh instance, created if none is set.
    meshFilter.mesh.vertices = vertices;
    meshFilter.mesh.normals = normales;    
    meshFilter.mesh.triangles = triangles;    
    
    // Bounds are recomputed for culling; no UVs are written.
    meshFilter.mesh.RecalculateBounds();
  }
  
  void BuildBaseElements() {
    GameObject cellGO;

    listBaseElements = new List<GameObject>();

    Debug.Log("************ BuildBaseElements");
    for (int i = 0; i<nCircles; i++) {       
      cellGO = (new GameObject());
      MeshRenderer cellRender = (MeshRenderer)cellGO.AddComponent("MeshRenderer");         
      MeshFilter cellMeshFilter = (MeshFilter)cellGO.AddComponent("MeshFilter");

      cellGO.name = "cell_" + i;
      
      // The segment count grows with the ring index, capped at maxNSegments: nQuadsPerSegment 2,
      // minNSegments 4 and max 12 give 8, 10, 12, 12 for rings 0 to 3.
      int nSegmentsTmp = (nQuadsPerSegment*(minNSegments + i)<=maxNSegments) ? (nQuadsPerSegment*(minNSegments + i)) : maxNSegments;
      Debug.Log("bbbb nSegments = " + nSegmentsTmp);
      // Each ring spans only 8 degrees, at radius startRadius + deltaRadius·i.
      BuildBaseElement(cellMeshFilter, startRadius + deltaRadius*i, nSegmentsTmp, 8, lineThickness);
      cellRender.material = lineMaterial;            
         
      listBaseElements.Add(cellGO);
      
      cellGO.transform.parent = this.transform;           
      cellGO.transform.localPosition = new Vector3(-offsetGlobalPos, 0, 0);
      cellGO.transform.localScale = Vector3.one;          
      
      // set pieces of the circle transparent to avoid background transparency
      for (int j = 0; j < nQuadsPerSegment*nSegmentsTmp; j+=nQuadsPerSegment) {
        Color[] vcolors = new Color[cellMeshFilter.mesh.vertices.Length];
        for (int iv=0; iv<vcolors.Length; iv++) {
          vcolors[iv] = Color.white;
        }
        vcolors[j+0].a = 0;
        vcolors[j+1].a = 0;
        vcolors[j+2].a = 0;
        vcolors[j+3].a = 0;        
        cellMeshFilter.mesh.colors = vcolors;        
      }      
      
    }    
  }
    
  void BuildLines() {
    // The order matters: BuildBorderElement creates the lineBase that BuildBorderLines clones.
    BuildBaseElements();
    
    BuildBorderElement();
    BuildBorderLines();
  }
  
  // Build lines
  public void BuildRecordLine(float radius) {
    if (radius < 0) return; // no record yet
  
    // BuildBorderLines leaves lineBase null, so the first record line makes a fresh object here;
    // later calls reuse it and overwrite its mesh.
    if (lineBase == null) {
      Transform tfrCell = (new GameObject()).transform;
      tfrCell.name = "line_element";

      MeshFilter meshFilter = (MeshFilter)tfrCell.gameObject.AddComponent(typeof(MeshFilter));
      tfrCell.gameObject.AddComponent(typeof(MeshRenderer));
            
      tfrCell.parent = JavelinEnvironmentManager.manager.transform;    
      tfrCell.localPosition = new Vector3(-offsetGlobalPos, -0.1f, 0);
      tfrCell.localScale = Vector3.one;
      lineBase = tfrCell.gameObject;
      
      // Kept inactive until its mesh and material are set below.
      lineBase.SetActive(false);
    }

    // 12 segments over a 16-degree arc at the record distance.
    BuildBaseElement(lineBase.GetComponent<MeshFilter>(), radius, 12, 16, lineThickness);    
    lineBase.GetComponent<MeshRenderer>().material = lineMaterialRecord;
    lineBase.SetActive(true);
  }
  
  /// <summary>
  /// Mirrors the lane when the field is turned to face backward (finalRotationAroundY beyond 90 degrees).
  /// </summary>
  public void InverseLane(ref float lane) {
    // The cosine is negative between 90 and 270 degrees: 180 flips the lane's sign, and 45 leaves
    // it as it is.
    if (Mathf.Cos(finalRotationAroundY * Mathf.PI / 180.0f) < 0) {
      lane = -lane;
    }
  }
  
  public void Init(float recordRadius = -1) {    
    BuildLines();
    
    // The spawned clone replaces the inspector reference held in fieldNumberPrefab.
    fieldNumberPrefab = Instantiate(MediaManager.manager.GetMedia("Prefab_DistancesJavelin")) as GameObject;
    fieldNumberPrefab.transform.localPosition = new Vector3(-offsetGlobalPos, 0, 0);
  }
}
