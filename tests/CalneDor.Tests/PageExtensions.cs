using AngleSharp.Dom;
using Bunit;
using Microsoft.AspNetCore.Components;

namespace CalneDor.Tests;

/// <summary>
/// Drives a rendered page the way a user does: by the text of its buttons and the ids of its inputs.
/// </summary>
public static class PageExtensions
{
	public static void ClickButton<T>(this IRenderedComponent<T> page, string text, int index = 0) where T : IComponent
	{
		IElement[] buttons = [];
		page.WaitForState(() => (buttons = page.FindAll("button, input[type=submit]")
			.Where(b => b.TextContent.Trim() == text || b.GetAttribute("value") == text).ToArray()).Length > index, TimeSpan.FromSeconds(10));
		buttons[index].Click();
	}

	public static void Enter<T>(this IRenderedComponent<T> page, string id, string value) where T : IComponent =>
		page.WaitForElement($"#{id}").Change(value);

	public static void SubmitForm<T>(this IRenderedComponent<T> page) where T : IComponent =>
		page.WaitForElement("form").Submit();

	public static string MessagesFor<T>(this IRenderedComponent<T> page, string wrapperId) where T : IComponent =>
		page.WaitForElement($"#{wrapperId}").TextContent.Trim();

	/// <summary>
	/// Clicks the tree node with the text, the last of them if several have it.
	/// </summary>
	public static void SelectNode<T>(this IRenderedComponent<T> page, string text) where T : IComponent
	{
		page.WaitForText(text);
		page.FindAll("li.tree-node").Last(n => n.QuerySelector(".node-text")!.TextContent == text).Click();
	}

	/// <summary>
	/// Enters a value in the input of the form field with the label.
	/// </summary>
	public static void EnterFor<T>(this IRenderedComponent<T> page, string label, string value) where T : IComponent =>
		page.FindAll(".form-field").First(f => f.QuerySelector("label")?.TextContent.Trim() == label).QuerySelector("input")!.Change(value);

	public static void WaitForText<T>(this IRenderedComponent<T> page, string text) where T : IComponent =>
		page.WaitForAssertion(() => Xunit.Assert.Contains(text, page.Markup), TimeSpan.FromSeconds(10));
}
