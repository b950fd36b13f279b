using UnityEngine;

/// <summary>
/// A finished server request: what was sent, the WWW that carried it, and the error from the WWW
/// or the server (null when it succeeded).
/// </summary>
public class WWWRequest
{
	public AbstractRequest request;

	public WWW www;

	public string error;

	public WWWRequest(AbstractRequest request, WWW www)
	{
		this.request = request;
		this.www = www;
		this.error = WWWRequestEncoder.GetError(www);
	}

	public string text
	{
		get
		{
			return this.www.text;
		}
	}
}
