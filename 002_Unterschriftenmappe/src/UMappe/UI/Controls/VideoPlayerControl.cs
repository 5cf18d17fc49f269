namespace UMappe.UI.Controls
{
	using System;
	using Xamarin.Forms;


	/// <summary>
	/// Video player control.
	/// </summary>
	public class VideoPlayerControl : View
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:UMappe.UI.Controls.VideoPlayerControl"/> class.
		/// </summary>
		public VideoPlayerControl()
		{
		}


		/// <summary>
		/// File name.
		/// </summary>
		public static readonly BindableProperty FileNameProperty = BindableProperty.Create(
			propertyName: "FileName",
			returnType: typeof(string),
			declaringType: typeof(VideoPlayerControl),
			defaultValue: string.Empty,
			defaultBindingMode: BindingMode.TwoWay);


		/// <summary>
		/// Gets or sets the file name.
		/// </summary>
		/// <value>The file name.</value>
		public string FileName
		{
			// Defaults to an empty string rather than null. The binding is two-way by default, so
			// values set on the control flow back to the bound source.
			get => (string)GetValue(FileNameProperty);
			set => SetValue(FileNameProperty, value);
		}


		/// <summary>
		/// Loop.
		/// </summary>
		public static readonly BindableProperty LoopProperty = BindableProperty.Create(
			propertyName: "Loop",
			returnType: typeof(bool),
			declaringType: typeof(VideoPlayerControl),
			defaultValue: true,
			defaultBindingMode: BindingMode.TwoWay);


		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="T:UMappe.UI.Controls.VideoPlayerControl"/> loop.
		/// </summary>
		/// <value><c>true</c> if loop; otherwise, <c>false</c>.</value>
		public bool Loop
		{
			// Defaults to true, so looping stays on unless set or bound otherwise. This is also
			// two-way by default.
			get => (bool)GetValue(LoopProperty);
			set => SetValue(LoopProperty, value);
		}


		/// <summary>
		/// Occurs on finished playing.
		/// </summary>
		public Action OnFinishedPlaying { get; set; }
	}
}
