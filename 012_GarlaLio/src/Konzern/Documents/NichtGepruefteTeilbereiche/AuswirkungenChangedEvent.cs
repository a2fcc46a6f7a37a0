/*
 * Prism event whose payload is an instance of this same class, carrying a string Type to
 * subscribers.
 */
using System;
using Microsoft.Practices.Prism.Events;

namespace GarlaLio.Konzern.Documents.NichtGepruefteTeilbereiche {
	public class AuswirkungenChangedEvent : CompositePresentationEvent<AuswirkungenChangedEvent> {
		public string Type { get; set; }
	}
}
