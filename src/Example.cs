/*
 * Sample Button components for StandaloneFileBrowser, each adding its OnClick listener in Start;
 * RequireComponent makes sure the Button is there. The open samples turn chosen paths into file
 * URIs and load them with WWW inside a coroutine. The save samples write fixed text or a PNG built
 * in Awake. The OnPointerDown handlers are empty.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.IO;
using System;

[RequireComponent(typeof(Button))]
public class CanvasSampleOpenFileText : MonoBehaviour , IPointerDownHandler
{
    public Text output;

    public void OnPointerDown(PointerEventData eventData)
    {
    }

    private void Start()
    {
        var button = GetComponent<Button>();
        button.onClick.AddListener(OnClick);
    }

    private void OnClick()
    {
        // Arguments are title, starting directory, extension filter and multiselect; an empty
        // result array means no file was picked, so nothing is loaded.
        var paths = SFB.StandaloneFileBrowser.OpenFilePanel("Title", "", "txt", false);
        if (paths.Length > 0)
        {
            StartCoroutine(OutputRoutine(new System.Uri(paths[0]).AbsoluteUri));
        }
    }

    private IEnumerator OutputRoutine(string url)
    {
        using var loader = new WWW(url);
        // Yielding the WWW object suspends the coroutine until loading finishes, so the text read
        // next is complete.
        yield return loader;
        output.text = loader.text;
    }
}

[RequireComponent(typeof(Button))]
public class CanvasSampleOpenFileTextMultiple : MonoBehaviour , IPointerDownHandler
{
    public Text output;

    public void OnPointerDown(PointerEventData eventData)
    {
    }

    private void Start()
    {
        var button = GetComponent<Button>();
        button.onClick.AddListener(OnClick);
    }

    private void OnClick()
    {
        // Empty extension filter and multiselect true, so several files of any type can be chosen.
        var paths = SFB.StandaloneFileBrowser.OpenFilePanel("Open File", "", "", true);
        if (paths.Length > 0)
        {
            var uriList = new System.Collections.Generic.List<string>(paths.Length);
            for(int i = 0; i < paths.Length; i++)
            {
                uriList.Add(new System.Uri(paths[i]).AbsoluteUri);
            }
            StartCoroutine(OutputRoutine(uriList.ToArray()));
        }
    }

    private IEnumerator OutputRoutine(string[] urlArr)
    {
        var outputText = "";
        // Files load one after another, and their texts are joined with no separator and shown
        // only when all are done.
        for(int i = 0; i < urlArr.Length; i++)
        {
            using var loader = new WWW(urlArr[i]);
            yield return loader;
            outputText += loader.text;
        }
        output.text = outputText;
    }
}

[RequireComponent(typeof(Button))]
public class CanvasSampleOpenFileImage : MonoBehaviour , IPointerDownHandler
{
    public RawImage output;

    public void OnPointerDown(PointerEventData eventData)
    {
    }

    private void Start()
    {
        var button = GetComponent<Button>();
        button.onClick.AddListener(OnClick);
    }

    private void OnClick()
    {
        var paths = SFB.StandaloneFileBrowser.OpenFilePanel("Title", "", ".png", false);
        if (paths.Length > 0)
        {
            StartCoroutine(OutputRoutine(new System.Uri(paths[0]).AbsoluteUri));
        }
    }

    private IEnumerator OutputRoutine(string url)
    {
        using var loader = new WWW(url);
        yield return loader;
        output.texture = loader.texture;
    }
}

[RequireComponent(typeof(Button))]
public class CanvasSampleSaveFileText : MonoBehaviour , IPointerDownHandler
{
    public Text output;

    public void OnPointerDown(PointerEventData eventData)
    {
    }

    private void Start()
    {
        var button = GetComponent<Button>();
        button.onClick.AddListener(OnClick);
    }

    private string _data = "Example text created by StandaloneFileBrowser";
    public void OnClick()
    {
        // Arguments are title, directory, default file name and extension; a null or empty path
        // means the panel was closed without a choice.
        var path = SFB.StandaloneFileBrowser.SaveFilePanel("Title", "", "sample", "txt");
        if (!string.IsNullOrEmpty(path))
        {
            File.WriteAllText(path, _data);
        }
    }
}

[RequireComponent(typeof(Button))]
public class CanvasSampleSaveFileImage : MonoBehaviour , IPointerDownHandler
{
    public Text output;

    private byte[] _textureBytes;

    private void Awake()
    {
        // Awake runs before Start, so the PNG bytes exist before the click listener is even added.
        var width = 100;
        var height = 100;
        var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        for(int w = 0; w < width; w++)
        {
            for(int h = 0; h < height; h++)
            {
                tex.SetPixel(w, h, Color.red);
            }
        }
        // Apply uploads the pixels set above; after PNG encoding only the bytes are kept, so the
        // texture is destroyed.
        tex.Apply();
        _textureBytes = tex.EncodeToPNG();
        Destroy(tex);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
    }

    private void Start()
    {
        var button = GetComponent<Button>();
        button.onClick.AddListener(OnClick);
    }

    public void OnClick()
    {
        var path = SFB.StandaloneFileBrowser.SaveFilePanel("Title", "", "sample", "png");
        if (!string.IsNullOrEmpty(path))
        {
            File.WriteAllBytes(path, _textureBytes);
        }
    }
}
