/*
 * Looks up localized strings by a dotted key across registered ResourceManager instances, for the
 * culture in CurrentCulture. Changing the culture raises PropertyChanged with an empty name, which
 * tells bindings that every indexer value may have changed. GetInstance returns a shared static
 * instance, but the public constructor allows separate ones, each with its own managers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using System.Threading;

public sealed class TextLocalizer : INotifyPropertyChanged
{
    private CultureInfo selectedCulture;
    private PropertyChangedEventHandler _propertyChanged;

    private static readonly TextLocalizer Instance = new TextLocalizer();

    public TextLocalizer()
    {
    }

    public static TextLocalizer GetInstance()
    {
        return Instance;
    }

    public string this[string key]
    {
        get
        {
            // "App.Strings.Title" splits into manager "App.Strings" and name "Title"; if that
            // manager is not registered, the whole key is returned unchanged.
            var (resourceManagerKey, childKey) = SplitKey(key);

            if (_resourceManagers.ContainsKey(resourceManagerKey))
            {
                ResourceManager resourceManager = _resourceManagers[resourceManagerKey];
                // A null culture makes ResourceManager use the current UI culture.
                return resourceManager.GetString(childKey, selectedCulture);
            }

            return key;
        }
    }

    private readonly Dictionary<string, ResourceManager> _resourceManagers = new Dictionary<string, ResourceManager>();

    public CultureInfo CurrentCulture
    {
        get => selectedCulture;
        set
        {
            if (selectedCulture != value)
            {
                selectedCulture = value;
                _propertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
            }
        }
    }

    public event PropertyChangedEventHandler PropertyChanged
    {
        add
        {
            // Lock-free add: the combined delegate is stored only if the field still holds the
            // value that was read; otherwise the loop retries with the newer value.
            var tmp = _propertyChanged;
            PropertyChangedEventHandler comparand;
            do
            {
                comparand = tmp;
                var res = (PropertyChangedEventHandler)Delegate.Combine(comparand, value);
                tmp = Interlocked.CompareExchange(ref _propertyChanged, res, comparand);
            }
            while (tmp != comparand);
        }

        remove
        {
            var tmp = _propertyChanged;
            PropertyChangedEventHandler comparand;
            do
            {
                comparand = tmp;
                var res = (PropertyChangedEventHandler)Delegate.Remove(comparand, value);
                tmp = Interlocked.CompareExchange(ref _propertyChanged, res, comparand);
            }
            while (tmp != comparand);
        }
    }

    public void AddResourceManager(ResourceManager resource)
    {
        // The first manager registered under a BaseName wins, and later ones with the same name
        // are ignored.
        if (!_resourceManagers.ContainsKey(resource.BaseName))
        {
            _resourceManagers.Add(resource.BaseName, resource);
        }
    }

    public static (string resourceManagerKey, string childKey) SplitKey(string key)
    {
        // With no dot, index is −1, so the manager key is empty and the child key is the whole
        // string.
        int index = key.LastIndexOf('.');
        return (resourceManagerKey: key.Substring(0, Math.Max(index, 0))
            , childKey: key.Substring(index + 1));
    }
}
