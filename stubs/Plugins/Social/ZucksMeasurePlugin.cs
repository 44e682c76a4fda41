// Stands in for the Zucks conversion-measurement plugin (ZucksMeasurePlugin): there is no network, the
// call is logged.
using UnityEngine;

public static class ZucksMeasurePlugin
{
    public static void setConversionWithcode(string code, string option)
    {
        Debug.Log("ZucksMeasure: conversion '" + code + "' '" + option + "'");
    }
}
