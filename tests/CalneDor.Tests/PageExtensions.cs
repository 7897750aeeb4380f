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

	public static void WaitForText<T>(this IRenderedComponent<T> page, string text) where T : IComponent =>
		page.WaitForAssertion(() => Xunit.Assert.Contains(text, page.Markup), TimeSpan.FromSeconds(10));
}
