/*
 * Two city codes; their names are matched against the CityCode text in the XML.
 */
using UnityEngine;

public enum cityOptions { D, M }
