namespace App.Views
{
    public sealed partial class DataContextView
    {
        /// <summary>What a mixer channel strip serves: a channel the iData option may lock (Default), or the local oscillator input, always enabled.</summary>
        public enum DataOptions
        {
            Default,
            ReceiveLocalOcsillator
        }
    }
}
